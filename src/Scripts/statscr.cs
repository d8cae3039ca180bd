/*
 * Static fields shared across scripts; playerscr fills lindamodel and pcs in Start.
 */
using UnityEngine;

public static class stat{
	public static GameObject lindamodel=null;
	public static camscript cams;
	public static playerscr pcs;
	public static bool DeathTime;
}
