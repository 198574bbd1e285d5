/*
 * Keeps several rotation variants of one figure and shows only the one at IndexRotate; rotating
 * steps that index and wraps it around. It can also fade every child sprite, switch all variants
 * between a kinematic, unsimulated Default-layer state and a simulated Block-layer state, and
 * report when the current variant has nearly stopped.
 */
using UnityEngine;

public class FigurePrefab : MonoBehaviour {

    /// <summary>
    /// Speed below which a figure counts as resting; BlockFigure uses it too.
    /// </summary>
    public const float SPEED_SLEEPING = 0.3f;
    public BlockFigure[] objRotates;
    int indexRotate = 0;


    public SpriteRenderer[] allSprites;

    [Range(0f, 1f)]
    public float transparentAlpha = 0.7f;

    public BlockFigure CurrentFigure { get { return objRotates[IndexRotate]; } }
    public int IndexRotate
    {
        get
        {
            return indexRotate;
        }

        set
        {
            indexRotate = value;
            // With four variants, 3 + 1 wraps to 0 and 0 - 1 wraps to 3.
            if (indexRotate >= objRotates.Length)
            {
                indexRotate = 0;
            }
            else if (indexRotate < 0)
            {
                indexRotate = objRotates.Length - 1;
            }


            for (int i = 0; i < objRotates.Length; i++)
            {
                objRotates[i].gameObject.SetActive(i == indexRotate);
            }
        }
    }

    void Awake()
    {
        // Passing true includes sprites on inactive variants, so fading covers all of them.
        allSprites = GetComponentsInChildren<SpriteRenderer>(true);
    }

    public void RotateLeft()
    {
        IndexRotate += 1;
    }
    public void RotateRight()
    {
        IndexRotate -= 1;
    }

    public void SwitchTransparent(bool transparentOn)
    {
        for (int i = 0; i < allSprites.Length; i++)
        {
            Color color = allSprites[i].color;
            color.a = transparentOn ? transparentAlpha : 1f;
            allSprites[i].color = color;
        }
    }

    public void SetKinematic(bool isKinematic)
    {
        for (int i = 0; i < objRotates.Length; i++)
        {
            objRotates[i].cachedRigidbody2D.isKinematic = isKinematic;
            objRotates[i].cachedRigidbody2D.simulated = !isKinematic;
            // The Block layer is what IntersectAnyBlock probes.
            objRotates[i].gameObject.layer = isKinematic ? LayerMask.NameToLayer("Default") : LayerMask.NameToLayer("Block");
        }
    }


    public bool IsSleeping()
    {
        bool isSleeping = CurrentFigure.cachedRigidbody2D.velocity.magnitude < SPEED_SLEEPING;

        if (isSleeping)
            CurrentFigure.cachedRigidbody2D.velocity = Vector2.zero;

        return isSleeping;
    }
}
