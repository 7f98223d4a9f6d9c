/*
 * Lists a level's selection states: locked, active or selected.
 */
using UnityEngine;

public enum LevelStates
{
    LOCK,
    ACTIVE,
    SELECTED
}
