/*
 * Static helper whose TurnLightOn only branches on the iPhone player platform.
 */
using UnityEngine;

public static class Torch
{
	public static void TurnLightOn()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
}
