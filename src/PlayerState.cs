/*
 * States a player can be in, from Null (none) through jumps, rolls, flying and spring jumps.
 */
using UnityEngine;

public enum PlayerState
{
	Null,
	Jump,
	Roll,
	Enlarge,
	PreFly,
	Fly,
	LastFly,
	SpringJump,
	SpringJumping
}
