using UnityEngine;

/// <summary>
/// Hints shown beside payments; row 4 is the shop's.
/// </summary>
public class PayTipsData : IData {

	private static PayTipsData instance;
	
	private PayTipsData() {
		this.InitData ("Data/PayTipsData");
	}
	
	public static PayTipsData Instance {
		get{
			if(instance == null){
				instance = new PayTipsData();
			}
			return instance;
		}
	}

	public string GetContent(int Id){
		return base.GetProperty("Content", Id);
	}
}
