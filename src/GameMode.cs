/*
 * Names the two game modes: levels with targets, or endless play without them.
 */
namespace CyneVik.StonePillar;

public enum GameMode
{
    Levels,
    Endless
}
