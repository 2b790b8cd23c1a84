/*
 * Swaps the shared material's main texture on touch calls, so every object using that material
 * changes too. A plain button shows texture2 while held and texture1 on release; a toggle flips
 * between state 1 and 2 on release.
 */
using UnityEngine;

public class ButtonState : MonoBehaviour
{
    public bool m_bPressed;
    public Texture2D m_texture1;
    public Texture2D m_texture2;
    public int m_state = 1;
    public bool m_isToggle;


    void Awake()
    {
        if (m_texture1)
            gameObject.renderer.sharedMaterial.mainTexture = m_texture1;
    }

	public void TouchDown()
    {
	    m_bPressed = true;
        if (!m_isToggle && m_texture2)
            gameObject.renderer.sharedMaterial.mainTexture = m_texture2;
    }

    public void TouchUp()
    {
        if (!m_isToggle)
        {
            if (m_texture1)
                gameObject.renderer.sharedMaterial.mainTexture = m_texture1;
        }
        else if (m_isToggle && m_bPressed)
        {
            // Flips only after a TouchDown, since every TouchUp clears m_bPressed; any state other
            // than 1 becomes 1.
            m_state = m_state == 1 ? 2: 1;
            gameObject.renderer.sharedMaterial.mainTexture = m_state == 1 ? m_texture1 : m_texture2;
        }
        m_bPressed = false;
    }

    public void SetState (int state)
    {
        if (m_isToggle)
        {
            m_state = state;
            // Any value other than 1 shows texture2; non-toggle buttons ignore this call.
            if (m_state == 1) gameObject.renderer.sharedMaterial.mainTexture = m_texture1;
            else gameObject.renderer.sharedMaterial.mainTexture = m_texture2;
        }
    }
}
