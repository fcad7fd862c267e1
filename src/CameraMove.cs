/*
 * Each physics step, moves the camera to the followed object's x and y, clamped between minCamPos
 * and maxCamPos, and keeps the camera's own z.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraMove : MonoBehaviour
{
    public GameObject follow;

    /// <summary>
    /// Both default bounds share the same y, so by default the camera's height stays at -3.87.
    /// </summary>
    public Vector2 minCamPos = new Vector2(-0.15f, -3.87f);
    public Vector2 maxCamPos = new Vector2(500, -3.87f);

    private Vector3 next_pos_ = new Vector3();

    private void Start()
    {
        
    }

    private void FixedUpdate()
    {
        float posX = follow.transform.position.x;
        float posY = follow.transform.position.y;
        next_pos_.x = Mathf.Clamp(posX, minCamPos.x, maxCamPos.x);
        next_pos_.y = Mathf.Clamp(posY, minCamPos.y, maxCamPos.y);
        next_pos_.z = transform.position.z;
        transform.position = next_pos_;
    }

}
