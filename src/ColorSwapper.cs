/*
 * Toggles an Image between two colours on each SwapColor call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSwapper : MonoBehaviour
{
    public Color enabledColor;
    public Color disabledColor;

    private Image m_image;
    /// <summary>
    /// Starts true, so the first SwapColor applies disabledColor and the second applies
    /// enabledColor.
    /// </summary>
    private bool m_swapped = true;

    void Awake()
    {
        m_image = GetComponent<Image>();
    }

    public void SwapColor()
    {
        if (m_swapped)
        {
            m_swapped = false;
            m_image.color = disabledColor;
        }
        else
        {
            m_swapped = true;
            m_image.color = enabledColor;
        }
    }
}
