/*
 * Lists the roles a circle can take: player, coin, collected or glued.
 */
using UnityEngine;

public enum CircleStates
{
    PLAYER,
    COIN,
    COLLECTED,
    GLUED
}
