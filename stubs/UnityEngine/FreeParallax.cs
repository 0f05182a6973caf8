// Stand-in for the Free Parallax package's component: only the members the game calls.
using UnityEngine;

public class FreeParallax : MonoBehaviour
{
    public Camera parallaxCamera;
    public float Speed;

    // Scrolls along x by Speed per second.
    public void Tick(float a_fElapsed)
    {
        Vector3 pos = transform.localPosition;
        pos.x += Speed * a_fElapsed;
        transform.localPosition = pos;
    }
}
