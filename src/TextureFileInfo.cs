using UnityEngine;

/// <summary>
/// One image of a sprite sheet and its rectangle in the sheet.
/// </summary>
public class TextureFileInfo
{
	public string m_fileName;
	public Rect m_frame;
}
