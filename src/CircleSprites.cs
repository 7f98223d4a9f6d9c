/*
 * Names the sprite variants a circle can show, including selected and glued ones.
 */
using UnityEngine;

public enum CircleSprites
{
    SIMPLE,
    GROW,
    SIMPLE_SELECTED,
    GROW_SELECTED,
    GLUED
}
