/*
 * Records each message a scene object receives. Every handler below appends one readable entry to
 * the shared got list, so a test can compare that list with the messages it expected, in order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stands where the game sends a message to another part of the scene, and notes what arrived.
/// </summary>
public class Recorder : MonoBehaviour
{
    /// <summary>
    /// One entry per received call, in arrival order; repeats are kept and nothing here clears it.
    /// </summary>
    public readonly List<string> got = new List<string>();
    void esperarParaSalir() => got.Add("esperarParaSalir");
    void pedirDialogos() => got.Add("pedirDialogos");
    void verdialogos(bool ini) => got.Add("verdialogos " + ini);
    void apagarObjetos(bool on) => got.Add("apagarObjetos " + on);
    void actualizarPortaretratos(int selector) => got.Add("actualizarPortaretratos " + selector);
    void llegarAPunto() => got.Add("llegarAPunto");
    /// <summary>
    /// Stores the text exactly as given, with no handler name in front.
    /// </summary>
    void escribirTexto(string text) => got.Add(text);
    /// <summary>
    /// Only the x component is kept, so Vector2(5, 9) records "HacerDamage 5".
    /// </summary>
    void HacerDamage(Vector2 damage) => got.Add("HacerDamage " + damage.x);
    void actualizar() => got.Add("actualizar");
    void cleanFog(Vector3 at) => got.Add("cleanFog " + at);
    void iniciar(bool on) => got.Add("iniciar " + on);
    void conteoSumarMuertes(int id) => got.Add("conteoSumarMuertes " + id);
    void bossEliminado() => got.Add("bossEliminado");
    void conteoSumarMineral() => got.Add("conteoSumarMineral");
    void sumartunelDestruido(int id) => got.Add("sumartunelDestruido " + id);
    void muertePlayer() => got.Add("muertePlayer");
    void conteoSumarMuertesPlayer() => got.Add("conteoSumarMuertesPlayer");
    void LanzarMisiles(int damage) => got.Add("LanzarMisiles " + damage);
    void cambiaranimacion(string state) => got.Add("cambiaranimacion " + state);
    /// <summary>
    /// Records only how many points arrived, not their positions.
    /// </summary>
    void tentaculosBoss(Vector3[] at) => got.Add("tentaculosBoss " + at.Length);
    /// <summary>
    /// Keeps both ends, so Vector2(2, 5) gives "verdialogo 2-5".
    /// </summary>
    void verdialogo(Vector2 range) => got.Add("verdialogo " + range.x + "-" + range.y);
    void lvlupp() => got.Add("lvlupp");
}
