/*
 * Caches the arrays of assets loaded from Resources folders, keyed by folder path. The static
 * constructor runs PreloadTextures the first time the class is used, walking the player and object
 * animation folders. Later calls from scripts such as the tide then get the cached array instead
 * of loading again. PreloadComplete turns true once that list has been walked.
 */
using UnityEngine;
using System.Collections.Generic;

static public class TextureLoadController 
{
	//DICTIONARY: <string, Object[]>
	static private Dictionary<string, Object[]> loadedObjectArrays = new Dictionary<string,Object[]>();
	/// <summary>
	/// Set true at the end of PreloadTextures, and nothing in this class sets it back to false.
	/// </summary>
	static public bool PreloadComplete = false;


	//CONSTRUCTOR: Preloads all animations
	static TextureLoadController()
	{
		PreloadTextures ();
	}


	/// <summary>
	/// Calling this again after the constructor loads nothing new, because every one of these paths
	/// is already in the dictionary.
	/// </summary>
	public static void PreloadTextures()
	{
		string folder;
		//Player animations
		folder = "Playeranim";
		LoadTexturesFromString (folder + "/Run");
		LoadTexturesFromString (folder + "/Walk");
		LoadTexturesFromString (folder + "/Jump");
		LoadTexturesFromString (folder + "/Fly");
		LoadTexturesFromString (folder + "/Morph");
		LoadTexturesFromString (folder + "/Fall");
		LoadTexturesFromString (folder + "/LandJump");
		LoadTexturesFromString (folder + "/CollideFly");
		LoadTexturesFromString (folder + "/CollideWalk");
		LoadTexturesFromString (folder + "/Idle");

		LoadTexturesFromString (folder + "/MorphStone");
		LoadTexturesFromString (folder + "/StoneFormWalk");
		LoadTexturesFromString (folder + "/StoneIdle");

		LoadTexturesFromString (folder + "/Swimming");
		LoadTexturesFromString (folder + "/MorphSwimming");


		LoadTexturesFromString (folder + "/PlantIdle");
		LoadTexturesFromString (folder + "/PlantMorph");


		//All other animations
		folder = "ObjectAnims";
		LoadTexturesFromString (folder + "/EndLevelFlag");
		LoadTexturesFromString (folder + "/Geyser/ActualGeyser");
		LoadTexturesFromString (folder + "/GeyserWater");
		LoadTexturesFromString (folder + "/Obstacle");
		LoadTexturesFromString (folder + "/Plant/PlantGrow");
		LoadTexturesFromString (folder + "/Plant/PlantIdle");
		LoadTexturesFromString (folder + "/Plant/PlantStemPiece");
		LoadTexturesFromString (folder + "/PowerPickup");
		LoadTexturesFromString (folder + "/Seed");
		LoadTexturesFromString (folder + "/Shell");
		LoadTexturesFromString (folder + "/Stone");
		LoadTexturesFromString (folder + "/StoneCrumble");
		LoadTexturesFromString (folder + "/TideBackLayer");
		LoadTexturesFromString (folder + "/TideFrontLayer/WaveDown");
		LoadTexturesFromString (folder + "/TideFrontLayer/WaveFlat");
		LoadTexturesFromString (folder + "/TideFrontLayer/WaveUp");


		//Set preload complete to true
		PreloadComplete = true;
	}

	/// <summary>
	/// Returns the cached array for a path, or loads every asset under that Resources path and
	/// caches the result. A path with no assets yields an empty array, which is cached as well, so
	/// that path is not loaded again.
	/// </summary>
	public static Object[] LoadTexturesFromString(string str)
	{
		Object[] returnObj = null;


		//Try to load from the dictionary
		loadedObjectArrays.TryGetValue(str, out returnObj);

		//If objs is still null, then load from disk
		if(returnObj == null)
		{
			returnObj = Resources.LoadAll(str);
			loadedObjectArrays.Add(str, returnObj);
		}



		

		//return the object
		return returnObj;
	}

}
