/*
 * Looks up a fixed set of settings for each level number and either returns one of them or builds
 * the level's scene from them. Every public getter that takes a level number calls
 * ArrangePropsForThisLevelNumber with an infoToGet code from 1 to 6. That call runs the level
 * switch, which rewrites the shared fields, and returns a single value without touching the scene.
 * Code 0 also hides all props and reloads the location scene when its layout number has changed.
 * It then places the target, stand and planks, resets and sets the PlayerPrefs flags, rolls a
 * random signed wind and sends it out, and restarts the cloud particle systems. GetWindVector3,
 * GetWindSpeed and GetCurrentTarget report what the most recent code-0 call left behind.
 */
using UnityEngine;
using System.Collections;

public class LevelPropArranger : MonoBehaviour
{
		/// <summary>
		/// Chooses the target pair: 1 is the still target and stand, 2 the moving target and stand.
		/// </summary>
		int targetIntToUse = 1;
		/// <summary>
		/// Location scene chosen by the level: 1 to 5 pick one scene for LoadLocation, and -1
		/// (finale) loads all five.
		/// </summary>
		int locationLayout;

		/// <summary>
		/// Parent for the single location loaded outside the finale. Its children are destroyed
		/// when the layout changes, and its world position and Y rotation come from locationX,
		/// locationY, locationZ and locationRotY.
		/// </summary>
		public GameObject loadedLocationHolder;
		/// <summary>
		/// These five holders are used only by the finale branch of LoadLocation, which parents
		/// each loaded location under its own holder.
		/// </summary>
		public GameObject homestead1;
		public GameObject field1;
		public GameObject town1;
		public GameObject castleExterior1;
		public GameObject castleInterior1;
		/// <summary>
		/// Starts at 0, a layout value no level case assigns, so the first arranging call for any
		/// listed level loads a location.
		/// </summary>
		int previousLocationLayout;

		/// <summary>
		/// The two target objects; targetIntToUse picks one, and the arranging path activates and
		/// moves only that one.
		/// </summary>
		public GameObject target_still_medium;
		public GameObject target_moves1_medium;

		/// <summary>
		/// Stands paired with the targets above; each is placed at the target's X and Z.
		/// </summary>
		public GameObject targetStand_still_medium;
		public GameObject targetStand_moves1_medium;

		public GameObject plank_static1a;
		public GameObject plank_static1b;
		public GameObject plank_moves1a;
		public GameObject plank_moves1b;
		public GameObject plank_moves1c;
		public GameObject plank_moves1a_offset;
		public GameObject plank_moves1b_offset;

		public GameObject plankStand_moves1a;
		public GameObject plankStand_moves1b;
		public GameObject plankStand_moves1c;
		public GameObject plankStand_moves1d;
		public GameObject plankStand_moves1e;
	
		GameObject targetToUse;
		GameObject targetStandToUse;
		/// <summary>
		/// targetX and targetStandY are never assigned in this class and stay 0. As a result the
		/// target sits at x = 0 and height targetY (2), and its stand sits at ground level.
		/// </summary>
		float targetX;
		float targetZ;
		float targetY = 2f;
		float targetStandY;

		/// <summary>
		/// The wind min and max come from the level case. wind_Speed is a random value between
		/// them, multiplied by wind_Direction (±1), and wind_Vector3 holds that signed speed on X
		/// only.
		/// </summary>
		float wind_MinSpeed;
		float wind_MaxSpeed;
		float wind_Direction = 1f;
		float wind_Speed;
		Vector3 wind_Vector3 = Vector3.zero;
	
		/// <summary>
		/// locationY is never assigned and stays 0, so the loaded location moves only in X and Z
		/// and turns only about Y.
		/// </summary>
		float locationX;
		float locationY;
		float locationZ;
		float locationRotY;

		/// <summary>
		/// staticPlankLayout ranges 0 to 3 and movingPlankLayout 0 to 4 in the switches below, and
		/// both are zeroed at the start of every call.
		/// </summary>
		int staticPlankLayout;
		int movingPlankLayout;

		/// <summary>
		/// Returns the truncated targetZ plus 10, so level 1 (targetZ 5) gives 15. Like every info
		/// getter, it overwrites the shared level fields, so GetTargetPosition afterwards reflects
		/// this level.
		/// </summary>
		public int GetDistanceToTarget (int levelNumber)
		{
				return (int)ArrangePropsForThisLevelNumber (levelNumber, 0, 1);
		}

		/// <summary>
		/// Returns 0 for the still target and 1 for the moving one.
		/// </summary>
		public int GetIsTargetMovingAsInt (int levelNumber)
		{
				return (int)ArrangePropsForThisLevelNumber (levelNumber, 0, 2);
		}

		public int GetLevelLocationAsInt (int levelNumber)
		{
				return (int)ArrangePropsForThisLevelNumber (levelNumber, 0, 3);
		}

		/// <summary>
		/// Encodes both plank layouts in one number; see the mapping in the info switch.
		/// </summary>
		public int GetPlanksUsedAsInt (int levelNumber)
		{
				return (int)ArrangePropsForThisLevelNumber (levelNumber, 0, 4);
		}

		public float GetWindMin (int levelNumber)
		{
				return ArrangePropsForThisLevelNumber (levelNumber, 0, 5);
		}

		public float GetWindMax (int levelNumber)
		{
				return ArrangePropsForThisLevelNumber (levelNumber, 0, 6);
		}

		/// <summary>
		/// Level -1 uses locationLayout -1, so LoadLocation loads all five location scenes into
		/// their separate holders. This happens only if the previous arranged layout was not
		/// already -1.
		/// </summary>
		public void LoadAllEnvironmentsForFinale ()
		{
				ArrangePropsForThisLevelNumber (-1, 0, 0);
		}

		// MAIN METHOD
		public float ArrangePropsForThisLevelNumber (int levelNumber, int targetType, int infoToGet)
		{
				// infoToGet: 0 = arrange all parts; 
				// infoToGet: 1 = get target integer
				// infoToGet: 2 = get target is moving 
				// infoToGet: 3 = get level location as integer
				// infoToGet: 4 = get int for scaffolding planks used
				// infoToGet: 5 = get wind min
				// infoToGet: 6 = get wind max
		
				// If we are fetching info, we don't need to setup the scene. A lot of these scenes
				// are shared, so we don't want to overwrite what is already there.
				if (infoToGet == 0) {
						// Hiding every target, stand and plank first is what makes the arranging
						// code below work, because it only switches objects on.
						SetEverythingToNotActiveAndDefaultLayouts ();
				}
		
				// These are reused in stretches for different scenes
				staticPlankLayout = 0;
				// Only the plank layouts are reset here. A level number with no case still gets no
				// planks, but it keeps the wind, target, distance and location values from the
				// previous call.
				movingPlankLayout = 0;
		
				// Note:
				// There aren't enough scenes for 50 unique levels so some is reused.
		
				switch (levelNumber) {
				// The finale copies level 50's wind, target and plank values. Its location offsets
				// (-77, 22, 270°) equal the local pose LoadLocation gives the castle interior in
				// the finale.
				case -1: // finale
						wind_MinSpeed = (float)9;
						wind_MaxSpeed = (float)11;

						targetIntToUse = 2;
						targetZ = (float)30;

						staticPlankLayout = 1;
						movingPlankLayout = 4;

						locationLayout = -1;
						locationX = -77;
						locationZ = 22;
						locationRotY = 270;
						break;

				// These are the level 1 from the original game scenes
				case 1:
						// Levels 1 to 10 have no wind, the still target and location 1, with the
						// target distance rising from 5 to 7.
						wind_MinSpeed = (float)0;
						wind_MaxSpeed = (float)0;
						targetIntToUse = 1;
						targetZ = (float)5;
						locationLayout = 1;
						locationX = 0;
						locationZ = 0;
						locationRotY = 0;
						break;
				case 2:
						wind_MinSpeed = (float)0;
						wind_MaxSpeed = (float)0;
						targetIntToUse = 1;
						targetZ = (float)5;
						locationLayout = 1;
						locationX = -30;
						locationZ = 50;
						locationRotY = 130;
						break;
				case 3:
						wind_MinSpeed = (float)0;
						wind_MaxSpeed = (float)0;
						targetIntToUse = 1;
						targetZ = (float)5;
						locationLayout = 1;
						locationX = 10;
						locationZ = 25;
						locationRotY = 200;
						break;
				case 4:
						wind_MinSpeed = (float)0;
						wind_MaxSpeed = (float)0;
						targetIntToUse = 1;
						targetZ = (float)6;
						locationLayout = 1;
						locationX = -20;
						locationZ = 5;
						locationRotY = 40;
						break;
				case 5:
						wind_MinSpeed = (float)0;
						wind_MaxSpeed = (float)0;
						targetIntToUse = 1;
						targetZ = (float)6;
						locationLayout = 1;
						locationX = 22;
						locationZ = 0;
						locationRotY = 0;
						break;
				case 6:
						wind_MinSpeed = (float)0;
						wind_MaxSpeed = (float)0;
						targetIntToUse = 1;
						targetZ = (float)6;
						locationLayout = 1;
						locationX = 20;
						locationZ = 22;
						locationRotY = 270;
						break;
				case 7:
						wind_MinSpeed = (float)0;
						wind_MaxSpeed = (float)0;
						targetIntToUse = 1;
						targetZ = (float)7;
						locationLayout = 1;
						locationX = -3;
						locationZ = 25;
						locationRotY = 110;
						break;
				case 8:
						wind_MinSpeed = (float)0;
						wind_MaxSpeed = (float)0;
						targetIntToUse = 1;
						targetZ = (float)7;
						locationLayout = 1;
						locationX = 40;
						locationZ = 50;
						locationRotY = 200;
						break;
				case 9:
						wind_MinSpeed = (float)0;
						wind_MaxSpeed = (float)0;
						targetIntToUse = 1;
						targetZ = (float)7;
						locationLayout = 1;
						locationX = 0;
						locationZ = 50;
						locationRotY = 200;
						break;
				case 10:
						wind_MinSpeed = (float)0;
						wind_MaxSpeed = (float)0;
						targetIntToUse = 1;
						targetZ = (float)7;
						locationLayout = 1;
						locationX = 5;
						locationZ = 5;
						locationRotY = 60;
						break;

				// These are the Adventure level increase from the original game ---------------------------------------------

				case 11: //1
						// From here each block of ten levels shares one location (11–20 → 2, 21–30
						// → 3, 31–40 → 4, 41–50 → 5). The trailing numbers restart at 1 in each
						// block, and wind min and target distance mostly rise level by level.
						wind_MinSpeed = 0.6f;
						wind_MaxSpeed = (float)1;
						targetIntToUse = 1;
						targetZ = (float)8;
						locationLayout = 2;
						locationX = 1;
						locationZ = 0;
						locationRotY = 0;
						break;
				case 12: //2
						wind_MinSpeed = 0.6f;
						wind_MaxSpeed = 1.2f;
						targetIntToUse = 2;
						targetZ = (float)8;
						locationLayout = 2;
						locationX = -28;
						locationZ = 30;
						locationRotY = 90;
						break;
				case 13: //3
						wind_MinSpeed = 0.6f;
						wind_MaxSpeed = 1.4f;
						targetIntToUse = 1;
						targetZ = (float)9;
						locationLayout = 2;
						locationX = -28;
						locationZ = 30;
						locationRotY = 180;
						break;
				case 14: //4
						wind_MinSpeed = 0.6f;
						wind_MaxSpeed = 1.4f;
						targetIntToUse = 1;
						targetZ = (float)9;
						locationLayout = 2;
						locationX = 9;
						locationZ = 9;
						locationRotY = -80;
						break;
				case 15: //5
						wind_MinSpeed = 0.6f;
						wind_MaxSpeed = 1.6f;
						targetIntToUse = 1;
						targetZ = (float)10;
						locationLayout = 2;
						locationX = 12;
						locationZ = -12;
						locationRotY = 10;
						break;
				case 16: //6
						wind_MinSpeed = 0.6f;
						wind_MaxSpeed = 1.6f;
						targetIntToUse = 1;
						targetZ = (float)10;
						locationLayout = 2;
						locationX = 0;
						locationZ = 0;
						locationRotY = 0;
						break;
				case 17: //7
						wind_MinSpeed = 0.6f;
						wind_MaxSpeed = 1.6f;
						targetIntToUse = 1;
						targetZ = (float)10;
						locationLayout = 2;
						locationX = 20;
						locationZ = 2;
						locationRotY = -30;
						break;
				case 18: //8
						wind_MinSpeed = 0.8f;
						wind_MaxSpeed = 1.8f;
						targetIntToUse = 1;
						targetZ = (float)11;
						// Level 18 is the first to set a static plank layout; every case that sets
						// one uses 1, the pair of side planks.
						staticPlankLayout = 1;
						locationLayout = 2;
						locationX = 23;
						locationZ = 66;
						locationRotY = 225;
						break;
				case 19: //9
						wind_MinSpeed = 0.8f;
						wind_MaxSpeed = 1.8f;
						targetIntToUse = 1;
						targetZ = (float)11;
						locationLayout = 2;
						locationX = -5;
						locationZ = 36;
						locationRotY = 68;
						break;
				case 20: //10
						wind_MinSpeed = 0.8f;
						wind_MaxSpeed = 1.8f;
						targetIntToUse = 1;
						targetZ = (float)11;
						locationLayout = 2;
						locationX = -43;
						locationZ = 20;
						locationRotY = 88;
						break;
				case 21: //11
						wind_MinSpeed = (float)1;
						wind_MaxSpeed = (float)2;
						targetIntToUse = 2;
						targetZ = (float)12;
						staticPlankLayout = 1;
						locationLayout = 3;
						locationX = 4;
						locationZ = -8;
						locationRotY = 0;
						break;
				case 22: //12
						wind_MinSpeed = 1.1f;
						wind_MaxSpeed = 2.2f;
						targetIntToUse = 2;
						targetZ = (float)12;
						staticPlankLayout = 1;
						locationLayout = 3;
						locationX = -24;
						locationZ = 14;
						locationRotY = 61;
						break;
				case 23: //13
						wind_MinSpeed = 1.2f;
						wind_MaxSpeed = 2.4f;
						targetIntToUse = 1;
						targetZ = (float)12;
						// Level 23 is the first moving-plank level (layout 1, one plank 4 in front
						// of the target); layouts 2 to 4 appear in later levels.
						movingPlankLayout = 1;
						locationLayout = 3;
						locationX = -8;
						locationZ = 62;
						locationRotY = -152;
						break;
				case 24: //14
						wind_MinSpeed = 1.4f;
						wind_MaxSpeed = 2.8f;
						targetIntToUse = 1;
						targetZ = (float)13;
						locationLayout = 3;
						locationX = -11.5f;
						locationZ = 50f;
						locationRotY = -196f;
						break;
				case 25: //15
						wind_MinSpeed = 1.5f;
						wind_MaxSpeed = (float)3;
						targetIntToUse = 2;
						targetZ = (float)13;
						locationLayout = 3;
						locationX = -12;
						locationZ = 30;
						locationRotY = -256;
						break;
				case 26: //16
						wind_MinSpeed = 1.5f;
						wind_MaxSpeed = (float)3;
						targetIntToUse = 2;
						targetZ = (float)13;
						staticPlankLayout = 1;
						locationLayout = 3;
						locationX = -45;
						locationZ = 10;
						locationRotY = -293;
						break;
				case 27: //17
						wind_MinSpeed = 1.6f;
						wind_MaxSpeed = 3.6f;
						targetIntToUse = 1;
						targetZ = (float)13;
						locationLayout = 3;
						locationX = 20;
						locationZ = 20;
						locationRotY = -36;
						break;
				case 28: //18
						wind_MinSpeed = 1.6f;
						wind_MaxSpeed = 3.6f;
						targetIntToUse = 2;
						targetZ = (float)14;
						locationLayout = 3;
						locationX = 0;
						locationZ = 8;
						locationRotY = 45;
						break;
				case 29: //19
						wind_MinSpeed = 1.8f;
						wind_MaxSpeed = 3.8f;
						targetIntToUse = 1;
						targetZ = (float)14;
						movingPlankLayout = 2;
						locationLayout = 3;
						locationX = 5;
						locationZ = -29;
						locationRotY = -8;
						break;
				case 30: //20
						wind_MinSpeed = 1.8f;
						wind_MaxSpeed = 3.8f;
						targetIntToUse = 1;
						targetZ = (float)14;
						staticPlankLayout = 1;
						movingPlankLayout = 2;
						locationLayout = 3;
						locationX = 0;
						locationZ = -40;
						locationRotY = -27;
						break;
				case 31: //1
						wind_MinSpeed = (float)2;
						wind_MaxSpeed = (float)4;
						targetIntToUse = 2;
						targetZ = (float)15;
						staticPlankLayout = 1;
						locationLayout = 4;
						locationX = 25;
						locationZ = 100;
						locationRotY = 215;
						break;
				case 32: //2
						wind_MinSpeed = 2.2f;
						wind_MaxSpeed = 4.2f;
						targetIntToUse = 2;
						targetZ = (float)15;
						staticPlankLayout = 1;
						locationLayout = 4;
						locationX = -15;
						locationZ = 145;
						locationRotY = 252;
						break;
				case 33: //3
						wind_MinSpeed = 2.4f;
						wind_MaxSpeed = 4.4f;
						targetIntToUse = 2;
						targetZ = (float)16;
						staticPlankLayout = 1;
						locationLayout = 4;
						locationX = 23;
						locationZ = 89;
						locationRotY = 180;
						break;
				case 34: //4
						wind_MinSpeed = 2.6f;
						wind_MaxSpeed = 4.6f;
						targetIntToUse = 2;
						targetZ = (float)16;
						staticPlankLayout = 1;
						locationLayout = 4;
						locationX = -3;
						locationZ = 65;
						locationRotY = 231;
						break;
				case 35: //5
						wind_MinSpeed = (float)3;
						wind_MaxSpeed = (float)5;
						targetIntToUse = 2;
						targetZ = (float)17;
						staticPlankLayout = 1;
						movingPlankLayout = 1;
						locationLayout = 4;
						locationX = 48;
						locationZ = 67;
						locationRotY = 150;
						break;
				case 36: //6
						wind_MinSpeed = 3.3f;
						wind_MaxSpeed = 5.3f;
						targetIntToUse = 2;
						targetZ = (float)17;
						staticPlankLayout = 1;
						locationLayout = 4;
						locationX = 86;
						locationZ = 64;
						locationRotY = 89;
						break;
				case 37: //7
						wind_MinSpeed = 3.5f;
						wind_MaxSpeed = 5.5f;
						targetIntToUse = 2;
						targetZ = (float)18;
						staticPlankLayout = 1;
						locationLayout = 4;
						locationX = -70;
						locationZ = 35;
						locationRotY = 32;
						break;
				case 38: //8
						wind_MinSpeed = 3.7f;
						wind_MaxSpeed = 5.7f;
						targetIntToUse = 2;
						targetZ = (float)19;
						staticPlankLayout = 1;
						locationLayout = 4;
						locationX = -56;
						locationZ = 116;
						locationRotY = 102;
						break;
				case 39: //9
						wind_MinSpeed = 3.9f;
						wind_MaxSpeed = 5.9f;
						targetIntToUse = 2;
						targetZ = (float)19;
						staticPlankLayout = 1;
						locationLayout = 4;
						locationX = -84;
						locationZ = -2;
						locationRotY = 203;
						break;
				case 40: //10
						wind_MinSpeed = (float)4;
						wind_MaxSpeed = (float)6;
						targetIntToUse = 2;
						targetZ = (float)20;
						movingPlankLayout = 2;
						locationLayout = 4;
						locationX = 26;
						locationZ = 40;
						locationRotY = 240;
						break;
				case 41: //1
						wind_MinSpeed = (float)4;
						wind_MaxSpeed = (float)6;
						targetIntToUse = 1;
						targetZ = (float)16;
						movingPlankLayout = 2;
						locationLayout = 5;
						locationX = 55;
						locationZ = 0;
						locationRotY = 90;
						break;
				case 42: //2
						wind_MinSpeed = 4.5f;
						wind_MaxSpeed = 6.5f;
						targetIntToUse = 2;
						targetZ = (float)17;
						staticPlankLayout = 1;
						locationLayout = 5;
						locationX = -57;
						locationZ = -7;
						locationRotY = -30;
						break;
				case 43: //3
						wind_MinSpeed = (float)5;
						wind_MaxSpeed = (float)7;
						targetIntToUse = 2;
						targetZ = (float)18;
						movingPlankLayout = 2;
						locationLayout = 5;
						locationX = -55;
						locationZ = -33;
						locationRotY = -90;
						break;
				case 44: //4
						wind_MinSpeed = 5.5f;
						wind_MaxSpeed = 7.5f;
						targetIntToUse = 2;
						targetZ = (float)19;
						staticPlankLayout = 1;
						movingPlankLayout = 2;
						locationLayout = 5;
						locationX = -82;
						locationZ = -24;
						locationRotY = -127;
						break;
				case 45: //5
						wind_MinSpeed = (float)6;
						wind_MaxSpeed = (float)8;
						targetIntToUse = 1;
						targetZ = (float)20;
						movingPlankLayout = 3;
						locationLayout = 5;
						locationX = -50;
						locationZ = -35;
						locationRotY = 180;
						break;
				case 46: //6
						wind_MinSpeed = 6.5f;
						wind_MaxSpeed = 8.5f;
						targetIntToUse = 2;
						targetZ = (float)23;
						movingPlankLayout = 3;
						locationLayout = 5;
						locationX = -20;
						locationZ = 0;
						locationRotY = 180;
						break;
				case 47: //7
						wind_MinSpeed = (float)7;
						wind_MaxSpeed = (float)9;
						targetIntToUse = 2;
						targetZ = (float)25;
						staticPlankLayout = 1;
						movingPlankLayout = 3;
						locationLayout = 5;
						locationX = 115;
						locationZ = 4;
						locationRotY = 90;
						break;
				case 48: //8
						wind_MinSpeed = 7.5f;
						wind_MaxSpeed = 9.5f;
						targetIntToUse = 1;
						targetZ = (float)27;
						// Levels 48 and 49, level 50 and the finale use moving layout 4, the
						// heaviest plank arrangement, with three moving planks.
						movingPlankLayout = 4;
						locationLayout = 5;
						locationX = -43;
						locationZ = 94;
						locationRotY = -90;
						break;
				case 49: //9
						wind_MinSpeed = (float)8;
						wind_MaxSpeed = (float)10;
						targetIntToUse = 2;
						targetZ = (float)29;
						movingPlankLayout = 4;
						locationLayout = 5;
						locationX = 33;
						locationZ = 50;
						locationRotY = 90;
						break;
				case 50: //10
						wind_MinSpeed = (float)9;
						wind_MaxSpeed = (float)11;
						targetIntToUse = 2;
						targetZ = (float)30;
						staticPlankLayout = 1;
						movingPlankLayout = 4;
						locationLayout = 5;
						locationX = -77;
						locationZ = 22;
						locationRotY = 270;
						break;
				}
		
				// Step 2 -------------------------------------------- Getting info only
		
				float infoToReturn;
		
				if (infoToGet != 0) {
				
						// Stays 0 for any infoToGet outside 1 to 6 and for sub-values no inner
						// case matches.
						infoToReturn = (float)0;
				
						switch (infoToGet) {
					
						// get target z - for GetDistanceToTarget(int levelNumber)
						case 1:
								// The cast drops any fraction before adding 10; level 50 (targetZ
								// 30) gives 40.
								infoToReturn = (int)targetZ + 10;
								break;
					
						// get is target moving - for GetIsTargetMovingAsInt(int levelNumber) 
						case 2:
								// Any targetIntToUse other than 1 or 2 leaves the result at 0.
								if (targetIntToUse == 1) {
										infoToReturn = 0;
								} else if (targetIntToUse == 2) {
										infoToReturn = 1;
								}
								break;
					
						// get level location - for GetLevelLocationAsInt(int levelNumber) 
						case 3:
								infoToReturn = locationLayout;
								break;
					
						// get plank layout int - for GetPlanksUsedAsInt(int levelNumber) 
						case 4:
								// The nested switch yields staticPlankLayout × 5 +
								// movingPlankLayout. Level 44 (static 1, moving 2) gives 7, and
								// the finale (1, 4) gives 9. Pairs outside 0–3 and 0–4 return 0.
								switch (staticPlankLayout) {
								case 0:
										switch (movingPlankLayout) {
										case 0:
												infoToReturn = (float)0;
												break;
										case 1:
												infoToReturn = (float)1;
												break;
										case 2:
												infoToReturn = (float)2;
												break;
										case 3:
												infoToReturn = (float)3;
												break;
										case 4:
												infoToReturn = (float)4;
												break;
										}
										break;
								case 1:
										switch (movingPlankLayout) {
										case 0:
												infoToReturn = (float)5;
												break;
										case 1:
												infoToReturn = (float)6;
												break;
										case 2:
												infoToReturn = (float)7;
												break;
										case 3:
												infoToReturn = (float)8;
												break;
										case 4:
												infoToReturn = (float)9;
												break;
										}
										break;
								case 2:
										switch (movingPlankLayout) {
										case 0:
												infoToReturn = (float)10;
												break;
										case 1:
												infoToReturn = (float)11;
												break;
										case 2:
												infoToReturn = (float)12;
												break;
										case 3:
												infoToReturn = (float)13;
												break;
										case 4:
												infoToReturn = (float)14;
												break;
										}
										break;
								case 3:
										switch (movingPlankLayout) {
										case 0:
												infoToReturn = (float)15;
												break;
										case 1:
												infoToReturn = (float)16;
												break;
										case 2:
												infoToReturn = (float)17;
												break;
										case 3:
												infoToReturn = (float)18;
												break;
										case 4:
												infoToReturn = (float)19;
												break;
										}
										break;
								}
								break;
					
						// get wind min - for GetWindMin(int levelNumber) 
						case 5:
								infoToReturn = wind_MinSpeed;
								break;
					
						// get wind max - for GetWindMax(int levelNumber) 
						case 6:
								infoToReturn = wind_MaxSpeed;
								break;
						}
				
						// Info requests end here, before any PlayerPrefs write, scene change or
						// random roll.
						return infoToReturn;
				}
		
		
				// Step 3 -------------------------------------------- LET'S ADD SOME PIZZAZZ!!!!!
		
				// These are how we know what to do.
				PlayerPrefs.SetInt ("prefsAdventureLevelUsesWind", 0);
				// All three flags are cleared first and then set to 1 only by the target, plank or
				// wind settings below. Because they are written to PlayerPrefs, the values persist
				// for other code to read.
				PlayerPrefs.SetInt ("prefsAdventureLevelUsesMotion", 0);
				PlayerPrefs.SetInt ("prefsAdventureLevelUsesBarriers", 0);
		
				// Prepare the target
				switch (targetIntToUse) {
				case 1:
						targetToUse = target_still_medium;
						targetStandToUse = targetStand_still_medium;
						break;
				case 2:
						targetToUse = target_moves1_medium;
						targetStandToUse = targetStand_moves1_medium;
						// A moving target marks the level as using motion, the same flag moving
						// planks set.
						PlayerPrefs.SetInt ("prefsAdventureLevelUsesMotion", 1);
						break;
				}
		
				// Set the target's type; it effects the script's point value
				targetToUse.GetComponent<ArcheryTarget> ().SetTargetType (targetType);
		
				// Load the right level location 
				if (previousLocationLayout != locationLayout) {
						// A new layout destroys every child of the holder and starts LoadLocation.
						// The coroutine yields frames between steps, so the new location appears
						// after this method has already returned.
						foreach (Transform child in loadedLocationHolder.transform) {
								Destroy (child.gameObject);
						}
						StartCoroutine (LoadLocation (locationLayout));
				}
				// We need to load a different prefab only when there is a change. LevelPropArranger
				// is only loaded one time and is used repeatedly.
				previousLocationLayout = locationLayout;
		
				// Set the target's position and target location
				targetToUse.SetActive (true);
				// The target's ArcheryTarget start position is set to the same point; level 12,
				// for example, gives (0, 2, 8).
				targetToUse.transform.position = new Vector3 (targetX, targetY, targetZ);
				targetToUse.GetComponent<ArcheryTarget> ().objectStartingPosition = new Vector3 (targetX, targetY, targetZ);

				targetStandToUse.SetActive (true);
				// The stand shares the target's X and Z but sits at targetStandY.
				targetStandToUse.transform.position = new Vector3 (targetX, targetStandY, targetZ);
		
				// Set the loaded location's position
				loadedLocationHolder.transform.position = new Vector3 (locationX, locationY, locationZ);
				// Only the Y angle is set; level 2, for example, moves the holder to (-30, 0, 50)
				// and turns it 130°.
				loadedLocationHolder.transform.eulerAngles = new Vector3 (0, locationRotY, 0);

				// Set the collider target for line of sight
				new Message ("removeAllCollidersFromListOfTargets");
				// The target list is cleared first and then receives only this target's
				// BoxCollider, so a previous level's target does not stay in it.
				new Message_AddColliderToListOfTargets (targetToUse.GetComponent<BoxCollider> ());
		
				// Static ——————————————

				switch (staticPlankLayout) {
				// Layout 1 puts two planks at x = ±3.85, 2 units in front of the target; with
				// targetZ 15 both sit at z = 13.
				case 1:
						plank_static1a.SetActive (true);
						plank_static1a.transform.position = new Vector3 (3.85f, 0, targetZ - 2);
						plank_static1b.SetActive (true);
						plank_static1b.transform.position = new Vector3 (-3.85f, 0, targetZ - 2);
						PlayerPrefs.SetInt ("prefsAdventureLevelUsesBarriers", 1);
						break;
				
				case 2:
						plank_static1a.SetActive (true);
						plank_static1a.transform.position = new Vector3 (0, 0, targetZ - 2);
						PlayerPrefs.SetInt ("prefsAdventureLevelUsesBarriers", 1);
						break;
					
				case 3:
						plank_static1a.SetActive (true);
						plank_static1a.transform.position = new Vector3 (4.85f, 0, targetZ - 2);
						plank_static1b.SetActive (true);
						plank_static1b.transform.position = new Vector3 (-4.85f, 0, targetZ - 2);
						PlayerPrefs.SetInt ("prefsAdventureLevelUsesBarriers", 1);
						break;
				}
		
				// Moves ——————————————
				switch (movingPlankLayout) {
				// Each stand copies its plank's position after the plank is placed, so this order
				// must be kept.
				case 1:
						plank_moves1a.SetActive (true);
						plank_moves1a.transform.position = new Vector3 (0, 0, targetZ - 4);
						plankStand_moves1a.SetActive (true);
						plankStand_moves1a.transform.position = plank_moves1a.transform.position;
						PlayerPrefs.SetInt ("prefsAdventureLevelUsesMotion", 1);
						PlayerPrefs.SetInt ("prefsAdventureLevelUsesBarriers", 1);
						break;
				
				case 2:
						plank_moves1a.SetActive (true);
						plank_moves1a.transform.position = new Vector3 (0, 0, targetZ - 6);
						plankStand_moves1a.SetActive (true);
						plankStand_moves1a.transform.position = plank_moves1a.transform.position;
						PlayerPrefs.SetInt ("prefsAdventureLevelUsesMotion", 1);
						PlayerPrefs.SetInt ("prefsAdventureLevelUsesBarriers", 1);
						break;
					
				case 3:
						plank_moves1a.SetActive (true);
						plank_moves1a.transform.position = new Vector3 (0, 0, targetZ - 4);
						plank_moves1b.SetActive (true);
						plank_moves1b.transform.position = new Vector3 (0, 0, targetZ - 6);
						plankStand_moves1a.SetActive (true);
						plankStand_moves1a.transform.position = plank_moves1a.transform.position;
						plankStand_moves1b.SetActive (true);
						plankStand_moves1b.transform.position = plank_moves1b.transform.position;
						PlayerPrefs.SetInt ("prefsAdventureLevelUsesMotion", 1);
						PlayerPrefs.SetInt ("prefsAdventureLevelUsesBarriers", 1);
						break;
					
				// Level 50 (targetZ 30) puts planks at z 26 and 22, the offset plank at (-7, 0,
				// 24), and a third stand at (-3, 0, 24).
				case 4:
						plank_moves1a.SetActive (true);
						plank_moves1a.transform.position = new Vector3 (0, 0, targetZ - 4);
						plank_moves1b.SetActive (true);
						plank_moves1b.transform.position = new Vector3 (0, 0, targetZ - 8);
						plank_moves1a_offset.SetActive (true);
						plank_moves1a_offset.transform.position = new Vector3 (-7, 0, targetZ - 6);
						plankStand_moves1a.SetActive (true);
						plankStand_moves1a.transform.position = plank_moves1a.transform.position;
						plankStand_moves1b.SetActive (true);
						plankStand_moves1b.transform.position = plank_moves1b.transform.position;
						plankStand_moves1c.SetActive (true);
						plankStand_moves1c.transform.position = new Vector3 (-3, 0, targetZ - 6);
						PlayerPrefs.SetInt ("prefsAdventureLevelUsesMotion", 1);
						PlayerPrefs.SetInt ("prefsAdventureLevelUsesBarriers", 1);
						break;
				}
		
				// Wind
				if (wind_MinSpeed > 0) {
						// The wind flag depends on the minimum only, so levels 1 to 10 (min 0)
						// leave it off.
						PlayerPrefs.SetInt ("prefsAdventureLevelUsesWind", 1);
				}
				
				// Calculate the wind. 
				wind_Speed = Random.Range (wind_MinSpeed, wind_MaxSpeed);
				
				// Positive numbers blow to the left; negative numbers blow to the right.
				int randWindDirection = Random.Range (1, 101);
				// Random.Range with ints excludes the upper bound, giving 1 to 100, so 50 of the
				// 100 values choose -1 and each direction is equally likely.
				if (randWindDirection <= 50) {
						wind_Direction = -1;
				} else {
						wind_Direction = 1;
				}
				// Direction is applied by sign, so a rolled speed of 3.2 with direction -1 becomes
				// -3.2 and the wind vector (-3.2, 0, 0).
				wind_Speed = wind_Speed * wind_Direction;
			
				wind_Vector3 = new Vector3 (wind_Speed, 0, 0);
				// The vector is sent by message, and its X is also stored in PlayerPrefs, because
				// X is the only nonzero part.
				new Message_UpdatedWind (wind_Vector3);
				PlayerPrefs.SetFloat ("windVector3X", wind_Vector3.x);
					
				// CLoud direction
				int ii = 0;
				// Clouds are found by tag on every arranging call, so cloud objects added later
				// are still picked up.
				GameObject[] theclouds = GameObject.FindGameObjectsWithTag ("cloud");
				
				for (ii = 0; ii < theclouds.Length; ii++) {
						// For direction 1 each cloud is moved to x = -150 and turned to yaw 90;
						// for -1 it goes to x = 150 at yaw -90. Y, Z and the other angles are
						// kept.
						if (wind_Direction == 1) {
								theclouds [ii].transform.position = new Vector3 (-150, theclouds [ii].transform.position.y, theclouds [ii].transform.position.z);
								theclouds [ii].transform.eulerAngles = new Vector3 (theclouds [ii].transform.eulerAngles.x, 90, theclouds [ii].transform.eulerAngles.z);
						} else {
								theclouds [ii].transform.position = new Vector3 (150, theclouds [ii].transform.position.y, theclouds [ii].transform.position.z);
								theclouds [ii].transform.eulerAngles = new Vector3 (theclouds [ii].transform.eulerAngles.x, -90, theclouds [ii].transform.eulerAngles.z);
						}
					
						// Each cloud system is pre-simulated for 10–90 % of its start lifetime
						// before playing. With a lifetime of 40 and 0.5, it starts 20 seconds in.
						float thepercent = Random.Range ((float)0.1, (float)0.9);
						ParticleSystem cloudParticles = theclouds [ii].GetComponent<ParticleSystem> ();
						cloudParticles.Simulate (cloudParticles.startLifetime * thepercent);
						cloudParticles.Play ();
				}
		
				// The arranging path returns 0; callers read a meaningful value only from the info
				// path.
				return 0f;
		
		
		}

		/// <summary>
		/// Switches off every target, stand and plank the class references and zeros both plank
		/// layouts. ArrangePropsForThisLevelNumber calls it only when arranging.
		/// </summary>
		public void SetEverythingToNotActiveAndDefaultLayouts ()
		{
				target_still_medium.SetActive (false);
				target_moves1_medium.SetActive (false);
				targetStand_still_medium.SetActive (false);
				targetStand_moves1_medium.SetActive (false);
		
				plank_static1a.SetActive (false);
				plank_static1b.SetActive (false);
				plank_moves1a.SetActive (false);
				plank_moves1b.SetActive (false);
				plank_moves1c.SetActive (false);
				plank_moves1a_offset.SetActive (false);
				plank_moves1b_offset.SetActive (false);
		
				plankStand_moves1a.SetActive (false);
				plankStand_moves1b.SetActive (false);
				plankStand_moves1c.SetActive (false);
				plankStand_moves1d.SetActive (false);
				plankStand_moves1e.SetActive (false);
		
				staticPlankLayout = 0;
				movingPlankLayout = 0;
		}
		
		/// <summary>
		/// Only the arranging path changes the wind vector, so info calls do not alter what this
		/// returns.
		/// </summary>
		public Vector3 GetWindVector3 ()
		{
				return wind_Vector3;
		}
		
		/// <summary>
		/// This is the signed speed, so its sign gives the wind direction.
		/// </summary>
		public float GetWindSpeed ()
		{
				return wind_Speed;
		}
		
		/// <summary>
		/// Built from fields that info calls also overwrite, so it follows the most recent call of
		/// either kind.
		/// </summary>
		public Vector3 GetTargetPosition ()
		{
				return new Vector3 (targetX, targetY, targetZ);
		}
		
		public GameObject GetCurrentTarget ()
		{
				return targetToUse;
		}

		/// <summary>
		/// Each location scene is added with LoadLevelAdditive. The following yield waits a frame
		/// so its root object exists when GameObject.Find looks it up by name.
		/// </summary>
		IEnumerator LoadLocation (int locationAsInt)
		{
				GameObject go = null;
		
				if (locationAsInt == -1) // finale
				{
						// The finale loads all five scenes one after another. Each is parented
						// under its own holder, so moving loadedLocationHolder does not move
						// these.
						Application.LoadLevelAdditive ("locationHomestead1");
						yield return 0;
						go = GameObject.Find ("loaded_location_homestead1");
						go.transform.parent = homestead1.transform;
						go.transform.localPosition = Vector3.zero;
						go.transform.localRotation = Quaternion.identity;
						
						Application.LoadLevelAdditive ("locationField1");
						yield return 0;
						go = GameObject.Find ("loaded_location_field1");
						go.transform.parent = field1.transform;
						go.transform.localPosition = Vector3.zero;
						go.transform.localRotation = Quaternion.identity;
						
						Application.LoadLevelAdditive ("locationTown1");
						yield return 0;
						go = GameObject.Find ("loaded_location_town1");
						go.transform.parent = town1.transform;
						go.transform.localPosition = Vector3.zero;
						go.transform.localRotation = Quaternion.identity;
						
						Application.LoadLevelAdditive ("locationCastleOutside1");
						yield return 0;
						go = GameObject.Find ("loaded_location_castle_outside1");
						go.transform.parent = castleExterior1.transform;
						// The castle scenes get fixed local poses inside their holders. The
						// interior's pose (-77, 0, 22) at 270° matches level 50's holder
						// placement.
						go.transform.localPosition = new Vector3(-88f, 0f, 0f);
						go.transform.localRotation = Quaternion.Euler(0f, 208f, 0f);
						
						Application.LoadLevelAdditive ("locationCastleInside1");
						yield return 0;
						go = GameObject.Find ("loaded_location_castle_inside1");
						go.transform.parent = castleInterior1.transform;
						go.transform.localPosition = new Vector3(-77f, 0f, 22f);
						go.transform.localRotation = Quaternion.Euler(0f, 270f, 0f);
				}
			else {
				switch (locationAsInt) {
				case 1:
						Application.LoadLevelAdditive ("locationHomestead1");
						yield return 0;
						go = GameObject.Find ("loaded_location_homestead1");
						break;
				case 2:
						Application.LoadLevelAdditive ("locationField1");
						yield return 0;
						go = GameObject.Find ("loaded_location_field1");
						break;
				case 3:
						Application.LoadLevelAdditive ("locationTown1");
						yield return 0;
						go = GameObject.Find ("loaded_location_town1");
						break;
				case 4:
						Application.LoadLevelAdditive ("locationCastleOutside1");
						yield return 0;
						go = GameObject.Find ("loaded_location_castle_outside1");
						break;
				case 5:
						Application.LoadLevelAdditive ("locationCastleInside1");
						yield return 0;
						go = GameObject.Find ("loaded_location_castle_inside1");
						break;
				}
				// Outside the finale, the one loaded scene is parented to the holder at its local
				// origin, so the holder's transform alone places it.
				go.transform.parent = loadedLocationHolder.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
			}
		}
}
