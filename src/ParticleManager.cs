/*
 * Tints the three particle effects of a shot with the scope's colours.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
    public GameObject[] effects = new GameObject[3];

    public void SetColor(Color color1, Color color2, Color color3)
    {
        Color[] colors = new Color[] { color1, color2, color3 };
        for (int i = 0; i < effects.Length && i < colors.Length; i++)
        {
            effects[i].renderer.material.color = colors[i];
        }
    }
}
