using UnityEngine;

/// <summary>
/// The component of the main scene that runs the game world.
/// </summary>
public class D2GameMain : MonoBehaviour
{
    D2GameWorld m_world;

    void Awake()
    {
        m_world = new D2GameWorld();
        m_world.Initialize();
    }

    void Update()
    {
        m_world.Tick(Time.deltaTime);
    }

    void OnDestroy()
    {
        m_world.Clear();
    }
}
