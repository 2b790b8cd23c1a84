using UnityEngine;
using System.Collections;

/// <summary>
/// One sprite sheet: its name, its images (TextureFileInfo) and its texture size.
/// </summary>
public class TextureAtlasInfo
{
	public string m_atlasName;
	public ArrayList m_files = new ArrayList();
	public Vector2 m_size;
}
