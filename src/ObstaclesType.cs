/*
 * Distinguishes obstacles that move from obstacles that stay put.
 */
using UnityEngine;

public enum ObstaclesType
{
    MOVING,
    STATIC
}
