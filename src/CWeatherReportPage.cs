/*
 * On initialize, this page flips the wind sprite vertically, shows the atlas's third sprite as the
 * country icon, and requests the weather report from GameFSM. Back and next presses are forwarded
 * to GameFSM.
 */
using UnityEngine;

public class CWeatherReportPage : CUIPage {
	
	public UIAtlas m_refWeatherReportAtlas;
	public UISprite m_CountryIconSprite;
	public UISprite m_WindSprite;
	
	public override void Initialize()
	{
		base.Initialize();
		m_WindSprite.flip = UIBasicSprite.Flip.Vertically;
		// The atlas must hold at least three sprites, since index 2 is read.
		m_CountryIconSprite.spriteName = m_refWeatherReportAtlas.spriteList[2].name.ToString();
		int m_tempCount = m_refWeatherReportAtlas.spriteList.Count;
		
		GameFSM.GetWeatherReport();
		
		m_PageId = EUIPageId.WEATHER_REPORT_PAGE;
	}
	
	public void OnBackButtonPressed()
	{
		GameFSM.WeatherReportBackButtonClicked();
	}
	
	public void OnNextButtonPressed()
	{
		GameFSM.WeatherReportNextButtonClicked();
	}
	
	public override void DownloadingComplete()
	{
		base.DownloadingComplete();
	}
}
