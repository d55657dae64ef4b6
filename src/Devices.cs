/*
 * Serializable enum of six values; DefaultDevice is first and so equals zero.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public enum Devices
{
	DefaultDevice,
	Second,
	Third,
	Fourth,
	Fifth,
	Sixth
}
