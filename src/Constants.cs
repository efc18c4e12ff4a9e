using UnityEngine;

/// <summary>
/// Per-level tables, indexed by currentLevelIndex - 1. Times are in seconds.
/// </summary>
public static class Constants
{
	// Time limit of each level.
	public static float[] LEVEL_TIMES = 
	{
		120, 120, 120, 120, 120, 120, 120, 120, 120, 120,
		120, 120, 120, 120, 120, 120, 120, 120, 120, 120
	};
	
	// Finishing under these gives three medals.
	public static float[] LEVEL_GOLD_TIMES = 
	{
		60, 60, 60, 60, 60, 60, 60, 60, 60, 60,
		60, 60, 60, 60, 60, 60, 60, 60, 60, 60
	};
	
	// Finishing under these gives two medals.
	public static float[] LEVEL_SILVER_TIMES = 
	{
		90, 90, 90, 90, 90, 90, 90, 90, 90, 90,
		90, 90, 90, 90, 90, 90, 90, 90, 90, 90
	};
	
	// Follow camera setup for each level.
	public static float[] CAMERA_DISTANCE_PER_LEVEL = 
	{
		10, 10, 10, 10, 10, 10, 10, 10, 10, 10,
		10, 10, 10, 10, 10, 10, 10, 10, 10, 10
	};
	
	public static float[] CAMERA_HEIGHT_PER_LEVEL = 
	{
		5, 5, 5, 5, 5, 5, 5, 5, 5, 5,
		5, 5, 5, 5, 5, 5, 5, 5, 5, 5
	};
}
