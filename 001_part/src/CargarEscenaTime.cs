/*
 * Waits a fixed delay, then raises areaPropiedades.mision by one, saves it, shows the banner and
 * loads the scene named in cargar; OnButton does the same at once. The banner stays hidden while
 * it waits.
 */
using System;
[Serializable]
public class CargarEscenaTime : UnityEngine.MonoBehaviour 
{
    public float time;
    public string cargar;

    public CargarEscenaTime() {
        time = 2;
        cargar = "selector";
    }
    public void Start()
    {
        controlMisiones.inicio = true;
        // Turns the relative delay into an absolute deadline: with the default 2 and Start at 10
        // seconds, time becomes 12.
        time += UnityEngine.Time.time;
        BannerControl.Hide();
    }
    public void Update()
    {
        if (time < UnityEngine.Time.time)
        {
            areaPropiedades.mision += 1;
            areaPropiedades.grabarMision(areaPropiedades.mision);
            BannerControl.Show();
            UnityEngine.Application.LoadLevel(cargar);
        }
    }
    public void OnButton(OnMouseEvents mouseEvent)
    {
        areaPropiedades.mision += 1;
        areaPropiedades.grabarMision(areaPropiedades.mision);
        BannerControl.Show();
        UnityEngine.Application.LoadLevel(cargar);
    }

}
