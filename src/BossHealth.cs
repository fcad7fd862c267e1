using UnityEngine;

public class BossHealth : MonoBehaviour
{
    /// <summary>
    /// Starting health; nothing in this class reads or lowers it.
    /// </summary>
    public float boss_health_ = 1000;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
