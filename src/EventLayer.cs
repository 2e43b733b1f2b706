/*
 * Which layer takes input: the UI or one of three dialog levels.
 */
using UnityEngine;

public enum EventLayer
{
	UI,
	Dialog,
	SecondDialog,
	ThirdDialog
}
