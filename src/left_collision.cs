/*
 * Acts as a trigger zone. It reports whether an object tagged target_ is inside and keeps that
 * object's transform. colossus_attack and ranged_attack read both values and set target_ in their
 * Start.
 */
using UnityEngine;

public class left_collision : MonoBehaviour
{
    [SerializeField]
    private bool target_at_left_ = false;

    [SerializeField]
    private string target_ = "";

    private Transform target_tr_;

    public bool IsTargetOnLeft
    {
        get { return target_at_left_; }
        set { target_at_left_ = value; }
    }

    public string Target
    {
        get { return target_; }
        set { target_ = value; }
    }

    public Transform Target_TR
    {
        get {return target_tr_;}
        set {target_tr_=value;}
    }

    private void OnTriggerEnter2D(Collider2D collider2D)
    {
        if (collider2D.tag == target_)
        {
            target_at_left_ = true;
            target_tr_ = collider2D.GetComponent<Transform>();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == target_)
        {
            // Exit clears only the flag; Target_TR keeps the last transform, so readers check the
            // flag first.
            target_at_left_ = false;
        }
    }

}
