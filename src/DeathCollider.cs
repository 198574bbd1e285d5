/*
 * Puts the death trigger at the camera view's bottom centre.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class DeathCollider : MonoBehaviour {
    
    void Awake()
    {
        transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0f));
    }

}
