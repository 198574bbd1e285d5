using System.Collections.Generic;
using UnityEngine;

namespace CyneVik.StonePillar.gamefield;

/// <summary>
/// The play area: a figure waits at the top in ruletContainer with the next one shown in
/// blockPreviewContainer, follows the pointer sideways while it is down and drops when it is
/// released. A dropped figure that has come to rest is placed, and the next figure comes.
/// </summary>
public class Gamefield : MonoBehaviour
{
    const float HALF_BLOCK = 0.5f;

    public Transform ruletContainer;
    public Transform blockPreviewContainer;
    public BoxCollider2D pillar;
    public FigurePrefab[] figurePrefabs;

    /// <summary>Set by GameplayManager in the Play state, cleared once the level is won.</summary>
    public bool isPlaying;

    List<FigurePrefab> placedFigures = new List<FigurePrefab>();
    FigurePrefab heldFigure;
    FigurePrefab fallingFigure;
    int nextFigure = -1;

    void Update()
    {
        if (!isPlaying)
            return;

        if (fallingFigure != null)
        {
            if (fallingFigure.IsSleeping())
                PlaceFigure();
            return;
        }

        if (heldFigure == null)
            SpawnFigure();

        if (Input.GetMouseButton(0))
        {
            var position = heldFigure.transform.position;
            position.x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
            heldFigure.transform.position = position;
        }

        // A figure that overlaps a placed block shows transparent and can't be dropped.
        bool blocked = heldFigure.CurrentFigure.IntersectAnyBlock();
        heldFigure.SwitchTransparent(blocked);

        if (Input.GetMouseButtonUp(0) && !blocked)
        {
            heldFigure.transform.SetParent(transform, true);
            heldFigure.SetKinematic(false);
            fallingFigure = heldFigure;
            heldFigure = null;
        }
    }

    void SpawnFigure()
    {
        if (nextFigure < 0)
            nextFigure = Random.Range(0, figurePrefabs.Length);

        heldFigure = Instantiate(figurePrefabs[nextFigure], ruletContainer, false);
        heldFigure.SetKinematic(true);

        nextFigure = Random.Range(0, figurePrefabs.Length);
        blockPreviewContainer.ClearTransform();
        Instantiate(figurePrefabs[nextFigure], blockPreviewContainer, false).SetKinematic(true);
    }

    void PlaceFigure()
    {
        placedFigures.Add(fallingFigure);
        fallingFigure = null;

        if (Singleton<GameplayManager>.Instance.gameMode != GameMode.Levels)
            return;

        // A target of zero is met at once, so only the targets the level has count.
        var levelManager = Singleton<LevelManager>.Instance;
        var level = LevelManager.GetSelectedLevel();
        if (GetCountBlock() >= levelManager.GetBlockTarget(level) && GetHeight() >= levelManager.GetHeightTargetLevel(level))
        {
            isPlaying = false;
            Singleton<HUDManager>.Instance.completeLevelWindow.OpenWindow(GetCountBlock(), GetHeight());
        }
    }

    public int GetCountBlock()
    {
        return placedFigures.Count;
    }

    /// <summary>
    /// The top of the highest placed block above the pillar's top.
    /// </summary>
    public float GetHeight()
    {
        float pillarTop = pillar.transform.position.y + pillar.offset.y + pillar.size.y / 2f;
        float height = 0f;
        foreach (var figure in placedFigures)
        {
            foreach (var point in figure.CurrentFigure.pointBlocks)
            {
                height = Mathf.Max(height, point.position.y + HALF_BLOCK - pillarTop);
            }
        }
        return height;
    }

    public void RotateFigureLeft()
    {
        if (heldFigure != null)
            heldFigure.RotateLeft();
    }

    public void RotateFigureRight()
    {
        if (heldFigure != null)
            heldFigure.RotateRight();
    }

    public void ClearField()
    {
        ruletContainer.ClearTransform();
        blockPreviewContainer.ClearTransform();
        foreach (var figure in placedFigures)
        {
            Destroy(figure.gameObject);
        }
        placedFigures.Clear();
        if (fallingFigure != null)
            Destroy(fallingFigure.gameObject);
    }
}
