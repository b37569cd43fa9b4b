/*
 * Rescales GUI elements laid out for a reference resolution (size, 800x480 by default) to the
 * current screen. It works on a GUITexture's pixel inset, or on a GUIText's offset and font size
 * when texto is set. Start stores the design values in medidas, posicionTexto and sizeText and
 * scales once. When siempreEscalar is on, Update rescales every frame from those stored values, so
 * scaling never compounds.
 */
using UnityEngine;

[System.Serializable]
public class escalarGUI : MonoBehaviour {
	public bool siempreEscalar;
	
	public Vector2 size = new Vector2(800,480);
	public bool soloMobiles;
	private Rect medidas;
	
	public bool texto;
	
	double porcentaje1;
	double sw;
	double porcentaje2;
	double sh;
	double porcentaje1X;
	double x1;
	double porcentaje1Y;
	double y1;
	
	private Vector2 posicionTexto;
	private float sizeText;
	void Start () {
		if(!texto){
		 // Keep the unscaled inset, because posicionarTextura recomputes from it each time.
		 medidas = guiTexture.pixelInset;
		guiTexture.pixelInset = screenRect(guiTexture.pixelInset.x,guiTexture.pixelInset.y,guiTexture.pixelInset.width,guiTexture.pixelInset.height);
		}else {
			sizeText = guiText.fontSize;
			posicionTexto = guiText.pixelOffset;
			guiText.pixelOffset = screenTExt(posicionTexto.x,posicionTexto.y);	
		}
		if (soloMobiles && !inteligeniaNPC.controlesWeb)guiTexture.enabled = false;
	}
	public void posicionarTextura()
	{
		guiTexture.pixelInset = screenRect(medidas.x,medidas.y,medidas.width,medidas.height);
	}
	public void posicionarTexto(){
		guiText.pixelOffset = screenTExt(posicionTexto.x,posicionTexto.y);
		guiText.fontSize = (int)escalarTexto();
	}
	public float escalarTexto()
	{
		// Font size follows screen height only: sizeText 20 at size.y 480 on a 960-pixel-high
		// screen gives 40.
		return Screen.height * (sizeText * 100 / size.y) / 100;
	}
	void Update () {
		if(siempreEscalar)
			if(!texto)
				posicionarTextura();
			else 
				posicionarTexto();
	}
	
	
	public Vector2 screenTExt(float tx,float ty)
	{
		x1 = Screen.width * (tx * 100 / size.x)/100;
		y1 = Screen.height * (ty * 100 / size.y)/100;
		return new Vector2((float)x1,(float)y1);
	}
	public Rect screenRect(float tx,float ty,float tw,float th)
	{
		// Each axis scales by screen size over reference size: width 100 at size.x 800 on a
		// 1600-pixel-wide screen gives 200.
		sw = (tw * ( Screen.width *100 / size.x ))/100;
		sh = (th * ( Screen.height *100 / size.y ))/100;
		x1 = Screen.width * (tx * 100 / size.x)/100;
		y1 = Screen.height * (ty * 100 / size.y)/100;
		return new Rect((float)x1,(float)y1,(float)sw,(float)sh);
	}
}
