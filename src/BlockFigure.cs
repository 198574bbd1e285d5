/*
 * One rotation variant of a figure: touching a DeathCollider-tagged trigger while faster than the
 * resting speed loses the game, and IntersectAnyBlock checks each point for a Block-layer
 * collider.
 */
using UnityEngine;
using CyneVik.StonePillar;

public class BlockFigure : MonoBehaviour {
    
    public Rigidbody2D cachedRigidbody2D;
    public Transform[] pointBlocks;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("DeathCollider"))
        {
            if(cachedRigidbody2D.velocity.magnitude > FigurePrefab.SPEED_SLEEPING)
                Singleton<GameplayManager>.Instance.ChangeState(HudMainMenuState.Lose);
        }
    }
    public bool IntersectAnyBlock()
    {
        for (int i = 0; i < pointBlocks.Length; i++)
        {
            // A zero-direction raycast tests only the point itself.
            if (Physics2D.Raycast(pointBlocks[i].position, Vector2.zero, 100f, 1 << LayerMask.NameToLayer("Block")).collider != null)
                return true;
        }
        return false;
    }
}
