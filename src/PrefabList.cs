/*
 * Holds fixed prefab names. Each instance gets its own two-entry obstacle list. A static property
 * builds a fresh platform sequence on every read, so callers can change their copy without
 * affecting later reads. Several names appear many times, and each repeat takes its own slot.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class PrefabList
{
	public List<string> obstacleList;

	/// <summary>
	/// Every new PrefabList starts with the same two obstacle set names, in order, and no other
	/// entries.
	/// </summary>
	public PrefabList()
	{
		List<string> obstacles=new List<string>();
		obstacles.Add("ObstacleSet1");
		obstacles.Add("ObstacleSet2");
		obstacleList=obstacles;
	}


	/// <summary>
	/// Returns a new list on every access, so a caller that reads it repeatedly also rebuilds it
	/// repeatedly and should keep one copy when it needs a stable sequence.
	/// </summary>
	public static List<string> getScenePrefabs
	{	
		get{
			List<string> platformList=new List<string>();
			// The sequence begins with Platform0 at index 0 and keeps insertion order exactly,
			// with duplicates left in place.
			platformList.Add("Platform0");
			platformList.Add("Platform1");
			platformList.Add("Platform2");
			platformList.Add("Platform3");
			platformList.Add("Platform102");
			platformList.Add("Platform103");
			platformList.Add("Platform104");

			platformList.Add("Platform4");
			platformList.Add("Platform5");
			platformList.Add("Platform6");
			platformList.Add("Platform7");
			platformList.Add("Platform8");
			platformList.Add("Platform9");
			platformList.Add("Platform10");		
		
		
			// Platform102, Platform103 and Platform104 already appeared above, so they take a
			// second set of slots here.
			platformList.Add("Platform101");
			platformList.Add("Platform102");
			platformList.Add("Platform103");
			platformList.Add("Platform104");

			platformList.Add("Platform11");	
			platformList.Add("Platform6");
			platformList.Add("Platform7");
			platformList.Add("Platform8");
			platformList.Add("Platform9");
			platformList.Add("Platform10");	
			platformList.Add("Platform12");
			// Platform13 is listed six times in a row, so six consecutive indices give the same
			// prefab name.
			platformList.Add("Platform13");
			platformList.Add("Platform13");
			platformList.Add("Platform13");
			platformList.Add("Platform13");
			platformList.Add("Platform13");
			platformList.Add("Platform13");
			platformList.Add("Platform15");
			platformList.Add("Platform16");
			
			
			platformList.Add("Platform17");
			platformList.Add("Platform18");
			platformList.Add("Platform19");
			platformList.Add("Platform20");
			platformList.Add("Platform21");
			platformList.Add("Platform22");
			platformList.Add("Platform23");
			// Platform24 appears here once and again four times further down, giving it five slots
			// in this part of the sequence.
			platformList.Add("Platform24");
			platformList.Add("Platform25");
			platformList.Add("Platform26");
			platformList.Add("Platform27");
			platformList.Add("Platform28");
			platformList.Add("Platform29");
			platformList.Add("Platform30");
			platformList.Add("Platform31");
			platformList.Add("Platform32");
			platformList.Add("Platform24");
			platformList.Add("Platform24");
			platformList.Add("Platform24");
			platformList.Add("Platform24");
			// The RideOnCityPlat names start here. RideOnCityPlat3, 4 and 5 appear twice as a
			// group, and RideOnCityPlat10 ends the group four times.
			platformList.Add("RideOnCityPlat1");
			platformList.Add("RideOnCityPlat2");
			platformList.Add("Platform31");
			platformList.Add("Platform32");
			platformList.Add("Platform15");
			platformList.Add("Platform31");
			platformList.Add("RideOnCityPlat3");
			platformList.Add("RideOnCityPlat4");
			platformList.Add("RideOnCityPlat5");
			platformList.Add("RideOnCityPlat3");
			platformList.Add("RideOnCityPlat4");
			platformList.Add("RideOnCityPlat5");
			platformList.Add("RideOnCityPlat6");
			platformList.Add("RideOnCityPlat7");
			platformList.Add("RideOnCityPlat8");
			platformList.Add("RideOnCityPlat9");
			platformList.Add("RideOnCityPlat10");
			platformList.Add("RideOnCityPlat10");
			platformList.Add("RideOnCityPlat10");
			platformList.Add("RideOnCityPlat10");
			
			// The desert names start here. desert2 to desert8 each recur at least once inside the
			// group, out of numeric order.
			platformList.Add("desert1");			
			platformList.Add("desert2");
			platformList.Add("desert3");
			platformList.Add("desert4");
			platformList.Add("desert5");
			platformList.Add("desert6");			
			platformList.Add("desert7");
			platformList.Add("desert8");
			platformList.Add("desert7");
			platformList.Add("desert8");
			platformList.Add("desert9");
			platformList.Add("desert2");
			platformList.Add("desert3");
			platformList.Add("desert4");			
			platformList.Add("desert10");
			platformList.Add("desert11");
			platformList.Add("desert12");
			platformList.Add("desert13");
			platformList.Add("desert14");
			platformList.Add("desert15");
			platformList.Add("desert16");
			platformList.Add("desert5");
			platformList.Add("desert6");
			platformList.Add("desert17");
			platformList.Add("desert18");
			platformList.Add("desert19");
			// desert20 appears here and then six more times, ending the desert names with seven
			// identical slots in a row.
			platformList.Add("desert20");
			
			platformList.Add("desert20");
			platformList.Add("desert20");
			platformList.Add("desert20");
			platformList.Add("desert20");
			platformList.Add("desert20");
			platformList.Add("desert20");
			// From Platform0 to the six Platform13 entries, this block repeats the opening run
			// exactly, in the same order.
			platformList.Add("Platform0");
			platformList.Add("Platform1");
			platformList.Add("Platform2");
			platformList.Add("Platform3");
			platformList.Add("Platform102");
			platformList.Add("Platform103");
			platformList.Add("Platform104");
			
			platformList.Add("Platform4");
			platformList.Add("Platform5");
			platformList.Add("Platform6");
			platformList.Add("Platform7");
			platformList.Add("Platform8");
			platformList.Add("Platform9");
			platformList.Add("Platform10");		
			
			
			platformList.Add("Platform101");
			platformList.Add("Platform102");
			platformList.Add("Platform103");
			platformList.Add("Platform104");
			
			platformList.Add("Platform11");	
			platformList.Add("Platform6");
			platformList.Add("Platform7");
			platformList.Add("Platform8");
			platformList.Add("Platform9");
			platformList.Add("Platform10");	
			platformList.Add("Platform12");
			platformList.Add("Platform13");
			platformList.Add("Platform13");
			platformList.Add("Platform13");
			platformList.Add("Platform13");
			platformList.Add("Platform13");
			platformList.Add("Platform13");
			// The snow names follow. snow5 to snow7 and snow17 to snow19 are each listed twice,
			// and snow22 fills the last six slots.
			platformList.Add("snow1");
			platformList.Add("snow2");
			platformList.Add("snow3");
			platformList.Add("snow17");
			platformList.Add("snow18");
			platformList.Add("snow19");
			platformList.Add("snow4");
			platformList.Add("snow5");
			platformList.Add("snow6");
			platformList.Add("snow7");
			platformList.Add("snow8");
			platformList.Add("snow9");
			platformList.Add("snow10");
			platformList.Add("snow11");
			platformList.Add("snow12");
			platformList.Add("snow5");
			platformList.Add("snow6");
			platformList.Add("snow7");
			platformList.Add("snow13");
			platformList.Add("snow14");
			platformList.Add("snow15");
			platformList.Add("snow16");
			platformList.Add("snow17");
			platformList.Add("snow18");
			platformList.Add("snow19");
			platformList.Add("snow20");
			platformList.Add("snow21");
			platformList.Add("snow22");
			platformList.Add("snow22");
			platformList.Add("snow22");
			platformList.Add("snow22");
			platformList.Add("snow22");
			platformList.Add("snow22");
			
			// Built from scratch on every call, so changes a caller makes to this list never
			// affect later reads.
			return platformList;
		}
	}
}
