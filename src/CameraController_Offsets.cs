/*
 * Chooses the camera offset from the target using the current level's plank count from
 * LevelPropArranger. The offsets repeat every five counts, and counts outside 0 to 19 keep the
 * default.
 */
using UnityEngine;

public partial class CameraController : MonoBehaviour {

	Vector3 GetOffsetFromTargetForCurrentRound()
	{
		int passedLevelNumber=lm.GetLevelNumber();
		
		//Get level-specific data
		if(levelPropArranger==null)
		{
			levelPropArranger=new LevelPropArranger();
		}
		int numPlanksUsed = levelPropArranger.GetPlanksUsedAsInt(passedLevelNumber);
		
		Vector3 offset = new Vector3(2.0f,2.0f,-6.0f);

		// For example, 7 planks falls in the group with 2, so the offset is (2,2,-14); across the
		// groups, z ranges from -6 to -16.
		switch (numPlanksUsed)
		{
		case 0:
		case 5:
		case 10:
		case 15:
		{
			offset = new Vector3(2.0f,2.0f,-6.0f);
			break;
		}
		
		case 1:
		case 6:
		case 11:
		case 16:
		{
			offset = new Vector3(2.0f,2.0f,-11.0f);
			break;
		}
		
		case 2:
		case 7:
		case 12:
		case 17:
		{
			offset = new Vector3(2.0f,2.0f,-14.0f);
			break;
		}
		
		case 3:
		case 8:
		case 13:
		case 18:
		{
			offset = new Vector3(2.0f,2.0f,-14f);
			break;
		}
		
		case 4:
		case 9:
		case 14:
		case 19:
		{
			offset = new Vector3(2.0f,2.0f,-16.0f);
			break;
		}
		}//END switch
		return offset;
	}
}
