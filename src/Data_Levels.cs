/// <summary>
/// Per-level tables indexed by level number 1 to 50. Index 0 is padding so level numbers can be
/// used directly.
/// </summary>
public static class Data_Levels 
{
	public  static readonly int[] 
		game={
			0,//0 - DO NOT REMOVE
			
			0,0,0,0,0,0,1,0,2,0,3,0,0,			//  1-13
			0,1,0,3,0,0,2,0,0,3,0,0,1,			// 14-26
			0,0,0,3,0,0,0,2,0,0,0,1,0,			// 27-39
			0,0,3,0,0,0,0,2,0,0,0				// 40-50
		};	
	
	public  static readonly int[] 
		target={
			0,//0 - DO NOT REMOVE
				
			0,0,1,0,0,0,1,0,1,0,1,0,1,			//  1-13
			0,1,0,1,1,0,1,0,0,1,0,1,1,			// 14-26
			0,0,0,1,0,1,0,1,1,0,0,1,0,			// 27-39
			1,1,1,0,1,0,1,1,0,1,0				// 40-50
		};	
			
	public  static readonly int[] 
		turns={
			0,//0 - DO NOT REMOVE
			
			1,1,2,2,3,1,0,2,0,2,0,3,1,			//  1-13
			2,0,2,0,1,1,0,3,2,0,3,2,0,			// 14-26
			3,1,3,0,4,3,2,0,1,2,3,0,2,			// 27-39
			2,2,0,3,3,1,2,0,3,3,4				// 40-50
		};			
	
	public  static readonly int[] 
		arrows={
			0,//0 - DO NOT REMOVE
				
			3,5,3,3,2,5,5,3,3,10,3,5,4,			//  1-13
			7,8,3,3,6,2,3,5,3,3,5,10,4,			// 14-26
			5,5,3,3,5,6,8,3,15,5,5,5,2,			// 27-39
			7,7,3,5,5,4,3,3,5,5,10				// 40-50
		};	
				
	public  static readonly int[] 
		starType={
			0,//0 - DO NOT REMOVE
			
			1,1,1,1,1,1,2,1,2,1,1,1,1,			//  1-13
			1,2,1,1,1,1,2,1,1,1,1,1,2,			// 14-26
			1,1,1,1,1,1,1,2,1,1,1,2,1,			// 27-39
			1,1,1,1,1,1,1,2,1,1,1				// 40-50
		};	
	
	/// <summary>
	/// Levels that use the star-by-arrow-count tables have 0 here. For example, level 7 has
	/// starType 2, zero points per shot, and nonzero arrow thresholds.
	/// </summary>
	public  static readonly int[] 
		star1PointsPerShot =				//How many points do you get, for EACH SHOT, if you complete the level with 1 star?
		{
			0,//0 - DO NOT REMOVE
			
			2,2,2,2,2,3,0,3,0,3,20,4,4,
			4,0,4,20,4,4,0,4,4,25,4,4,0,
			4,4,5,30,5,5,5,0,5,6,6,0,6,
			6,6,30,7,7,7,8,0,8,8,8
		};
	
	public  static readonly int[] 
		star2PointsPerShot =				//How many points do you get, for EACH SHOT, if you complete the level with 2 stars?
		{
			0,//0 - DO NOT REMOVE
			
			3,3,3,3,3,4,0,5,0,5,30,5,5,
			5,0,5,35,5,5,0,5,5,40,5,5,0,
			5,6,6,45,6,6,6,0,6,7,7,0,7,
			7,7,45,8,8,8,9,0,9,9,9
		};	
	
	public  static readonly int[] 
		star3PointsPerShot =				//How many  points do you get, for EACH SHOT, if you complete the level with 3 stars?
		{
			0,//0 - DO NOT REMOVE
			
			4,4,4,4,4,5,0,6,0,6,40,6,6,
			6,0,6,45,6,6,0,7,7,45,7,7,0,
			7,7,7,55,7,7,7,0,7,8,8,0,8,
			8,8,55,9,9,9,10,0,10,10,10
		};	
	
	/// <summary>
	/// Only levels with starType 2 have nonzero entries, for example 7, 9, 15, 20, 26, 34, 38 and
	/// 48. The thresholds fall as the star count rises, as with level 7 going 120, 100, 80, 60.
	/// </summary>
	public  static readonly int[] 
		starMinNumArrows =			//How many arrows do you need to achieve at least 1 star?
		{
			0,//0 - DO NOT REMOVE
			
			0,0,0,0,0,0,120,0,35,0,0,0,0,
			0,60,0,0,0,0,35,0,0,0,0,0,60,
			0,0,0,0,0,0,0,30,0,0,0,60,0,
			0,0,0,0,0,0,0,25,0,0,0
		};	
	
	public  static readonly int[] 
		star1NumArrows =			//How many arrows do you need to achieve 1 star?
		{
			0,//0 - DO NOT REMOVE
			
			0,0,0,0,0,0,100,0,30,0,0,0,0,
			0,50,0,0,0,0,30,0,0,0,0,0,50,
			0,0,0,0,0,0,0,25,0,0,0,50,0,
			0,0,0,0,0,0,0,20,0,0,0
		};	
	
	public  static readonly int[] 
		star2NumArrows =			//How many arrows do you need to achieve 2 stars?
		{
			0,//0 - DO NOT REMOVE
			
			0,0,0,0,0,0,80,0,25,0,0,0,0,
			0,40,0,0,0,0,25,0,0,0,0,0,40,
			0,0,0,0,0,0,0,20,0,0,0,40,0,
			0,0,0,0,0,0,0,15,0,0,0
		};	
	
	public  static readonly int[] 
		star3NumArrows =			//How many arrows do you need to achieve 3 stars?
		{
			0,//0 - DO NOT REMOVE
			
			0,0,0,0,0,0,60,0,20,0,0,0,0,
			0,30,0,0,0,0,20,0,0,0,0,0,30,
			0,0,0,0,0,0,0,15,0,0,0,25,0,
			0,0,0,0,0,0,0,10,0,0,0
		};	
	
	//PLAYER ARRAYS
	public  static readonly int[]
		players0 =	{1},
		players1 =	{1},
		players2 =	{1},
		players3 =	{1},
		players4 =	{2},
		players5 =	{2},
		players6 =	{2,3},
		players7 =	{3},
		players8 =	{3,3,3},
		players9 =	{2,3,4},
		players10 =	{5},
		players11 =	{3,4,5},
		players12 =	{4,5},
		players13 =	{4,4,5},
		players14 =	{4,5,5},
		players15 =	{5,5},
		players16 =	{5,5,5},
		players17 =	{4,4,5,5},
		players18 =	{5,5,5,5},
		players19 =	{4,4,5,5,5},
		players20	=	{5,5,5},
		
		players21 =	{5,6,5},
		players22 =	{6,6},
		players23 =	{5,6,6},
		players24 =	{6,6,6},
		players25 =	{5,6},
		players26 =	{5,6,6},
		players27 =	{5,6,6,6},
		players28 =	{7},
		players29 =	{6,6,7},
		players30 =	{6,7,7},
		players31 =	{7,7,7},
		players32 =	{7,7,7,7},
		players33 =	{7,7,7},
		players34 =	{7,7,7},
		players35 =	{7},
		
		players36 =	{8},
		players37 =	{6,7,8},
		players38 =	{7,8,8},
		players39 =	{7,7,8},
		players40 =	{7,7,8,8},
		players41 =	{7,7,8,8},
		players42 =	{8,8,8,8,8},
		
		players43	=	{9},
		players44 =	{9,9},
		players45 =	{10},
		
		players46 =	{9,9,10},
		players47 =	{9,9,9,10},
		players48 =	{10,10,10},
		players49 =	{10,10,10},
		players50 =	{10,10,10,10,10};
	
	/// <summary>
	/// Indexed by level number with players0 as the padding entry. There are 51 entries so that
	/// index 50 is valid.
	/// </summary>
	public static readonly int[][] players = {
		players0,players1,players2,players3,players4,players5,
		players6,players7,players8,players9,players10,
		
		players11,players12,players13,players14,players15,
		players16,players17,players18,players19,players20,
		
		players21,players22,players23,players24,players25,
		players26,players27,players28,players29,players30,
		
		players31,players32,players33,players34,players35,
		players36,players37,players38,players39,players40,
		
		players41,players42,players43,players44,players45,
		
		players46,players47,players48,players49,players50
	};

}
