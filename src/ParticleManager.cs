/*
 * Tints the three particle effects of a shot with the scope's colours.
 */
// Behaviour comes with issue [shooting]
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
    public void SetColor(Color color1, Color color2, Color color3)
    {
    }
}
