using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class CameraTests : GameTest
{
    [Fact]
    public void D8_FollowCameraKeepsItsOffsetAndGlidesWhenTheSelectedHeroChanges()
    {
        var a = new GameObject("a").transform;
        var b = new GameObject("b").transform;
        b.position = new Vector3(30, 0, 0);
        camaraSeguir.target[0] = a;
        camaraSeguir.target[1] = b;
        var cam = Make("camara").AddComponent<camaraSeguir>();
        cam.posicionY = 10;
        cam.posicionZ = -5;
        cam.gameObject.SetActive(true);
        Host.Step(0.02f);
        Assert.Equal(new Vector3(0, 10, -5), cam.transform.position);
        a.position = new Vector3(2, 0, 0);
        Host.Step(0.02f);
        Assert.Equal(new Vector3(2, 10, -5), cam.transform.position);
        areaPropiedades.selector = 1;
        Host.Step(0.02f);
        Assert.True(camaraSeguir.cambiandoCamaras);
        Host.Step(0.02f);
        Assert.Equal(2.6f, cam.transform.position.x, 2);
        Host.Run(0.5f);
        Assert.False(camaraSeguir.cambiandoCamaras);
        Host.Step(0.02f);
        Assert.Equal(new Vector3(30, 10, -5), cam.transform.position);
        cam.desactivarCamara(true);
        b.position = Vector3.zero;
        Host.Step(0.02f);
        Assert.Equal(30, cam.transform.position.x);
    }

    [Fact]
    public void D8_MenuCameraCyclesItsShotsThroughTheOrbitCamera()
    {
        var target = new GameObject("point");
        target.transform.rotation = Quaternion.Euler(0, 90, 0);
        var orbit = Make("orbit").AddComponent<camaraControlador>();
        orbit.target = target.transform;
        orbit.gameObject.SetActive(true);
        var menu = Make("menu").AddComponent<camaraMenu>();
        menu.camara = orbit.gameObject;
        menu.camaraPoint = target;
        menu.vistasObjetivos = new[] { new GameObject("v0").transform, new GameObject("v1").transform };
        menu.vistasObjetivos[1].position = new Vector3(0, 0, 50);
        menu.targetPosition = new GameObject("goal").transform;
        menu.gameObject.SetActive(true);
        Host.Step(0.02f);
        Assert.Equal((30.0, -31.0), (orbit.distance2, orbit.distanceAltura));
        Host.Step(0.02f);
        Vector3 p = target.transform.position, e = target.transform.eulerAngles;
        Assert.True(Vector3.Distance(orbit.transform.position, p + Quaternion.Euler(0, e.y, 0) * new Vector3(0, -31, -30)) < 0.5f);
        Host.Run(10.1f);
        Assert.Equal((200.0, 1.0), (orbit.distance2, menu.animacionDeCamara));
        Host.Run(10.1f);
        Assert.Equal((147.0, -27.7f), (orbit.distance2, (float)orbit.camaraY));
        Host.Run(5.1f);
        Assert.Equal(0.0, menu.animacionDeCamara);
        orbit.distance2 = 1000;
        Host.Step(0.02f);
        Assert.Equal(500.0, orbit.distance2);
    }

    [Fact]
    public void D8_IntroCameraMovesToItsPointAndTheAimRigFollowsATargetAhead()
    {
        var intro = Make("intro").AddComponent<camaraIntro>();
        intro.camara = new GameObject("cam").transform;
        intro.posiciones = new[] { new GameObject("p0").transform, new GameObject("p1").transform };
        intro.posiciones[1].position = new Vector3(0, 0, 10);
        intro.gameObject.SetActive(true);
        intro.SendMessage("cambiarID", 1);
        intro.SendMessage("cambiarVelocidad", 5);
        Host.Run(1f);
        Assert.Equal(5, intro.camara.position.z, 2);

        var rig = Make("rig");
        var aim = rig.AddComponent<animacionTest>();
        aim.vista = Make("vista", rig).transform;
        aim.rotacion = Make("rotacion", rig).transform;
        aim.correccion = new GameObject("correccion").transform;
        aim.correccion.rotation = Quaternion.Euler(0, 45, 0);
        aim.objetivo = new GameObject("objetivo").transform;
        aim.objetivo.position = new Vector3(10, 5, 10);
        rig.SetActive(true);
        Host.Step(0.02f);
        Assert.Equal(45, aim.vista.eulerAngles.y, 1);
        Assert.Equal(0, aim.vista.eulerAngles.x, 1);
        Assert.Equal(45, aim.rotacion.eulerAngles.y, 1);
        aim.rotacion.rotation = Quaternion.identity;
        aim.objetivo.position = new Vector3(0, 0, -10);
        Host.Step(0.02f);
        Assert.Equal(0, aim.rotacion.eulerAngles.y, 1);
    }
}
