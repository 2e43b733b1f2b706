/*
 * Returns tip text by id, or at random, from a singleton initialised with Data/TipsData.
 */
using UnityEngine;

public class TipsData : IData {

	private static TipsData instance;
	
	private TipsData() {
		this.InitData ("Data/TipsData");
	}
	
	public static TipsData Instance {
		get{
			if(instance == null){
				instance = new TipsData();
			}
			return instance;
		}
	}

	public string GetContent(int id){
		return base.GetProperty ("Content", id);
	}

	public string GetRandomContent(){
		// The integer Random.Range excludes its maximum, so ids run from 1 through GetDataRow().
		int rowIndex = UnityEngine.Random.Range(1, this.GetDataRow() + 1);
		return GetContent (rowIndex);
	}
}
