// Stand-in for the 2D sprite plugin: planes, sprites from an atlas, sprite fonts and sprite
// animations. Nothing is drawn; each keeps what it would show.
using System;
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class exPlane : MonoBehaviour
{
    public Camera renderCamera;
    public MeshFilter meshFilter => GetComponent<MeshFilter>();
}

/// <summary>The sprite names of an atlas, in index order.</summary>
public class exAtlas
{
    public string[] spriteNames = new string[0];
    public int GetIndexByName(string name) => Array.IndexOf(spriteNames, name);
}

public class exSprite : exPlane
{
    public Color color = Color.white;
    public exAtlas atlas;
    public int index = -1;
    /// <summary>The name of the sprite shown, or null.</summary>
    public string spriteName => atlas != null && index >= 0 && index < atlas.spriteNames.Length ? atlas.spriteNames[index] : null;
    public void SetSprite(exAtlas atlas, int index, bool useSpriteSize) { this.atlas = atlas; this.index = index; }
}

public class exSpriteFont : exPlane
{
    public string text = "";
    public Color topColor = Color.white, botColor = Color.white, outlineColor = Color.black, shadowColor = Color.black;
    /// <summary>The text the mesh shows, as of the last mesh update.</summary>
    public string meshText = "";
    public void ForceUpdateMesh(Mesh mesh) => meshText = text;
    public void UpdateMesh(Mesh mesh) => meshText = text;
}

public class exSpriteAnimation : MonoBehaviour
{
    public string playing;
    public int frame;
    public void Play(string clip, int frame) { playing = clip; this.frame = frame; }
}
