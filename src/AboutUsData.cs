/*
 * Lazily built singleton over the Data/AboutUsData table; GetAboutUsItem gives a row's Content
 * cell, null for an unknown Id.
 */
using UnityEngine;

public class AboutUsData : IData {

	private static AboutUsData instance;
	
	private AboutUsData() {
		this.InitData ("Data/AboutUsData");
	}
	
	public static AboutUsData Instance {
		get{
			if(instance == null){
				instance = new AboutUsData();
			}
			return instance;
		}
	}

	public string GetAboutUsItem(int Id){
		return base.GetProperty("Content", Id);
	}
}
