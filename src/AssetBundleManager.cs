/*
 * Loads three lists of asset bundles (main, essential and other) one entry at a time, using
 * indexes kept in VersionData, and keeps what each bundle holds. For each entry it does one of
 * three things: it asks UploadManager for a fresh download, reloads from the link recorded last
 * time, or opens a packaged file from streaming assets. When a bundle arrives,
 * LoadAssetBundleLoadedCallBack routes it by file name to a caching routine. It then advances the
 * index of the list picked by the two Downloading flags and calls the matching loader again. A
 * chain ends when VersionData reports its list complete, and CGameFSM is then notified. The cached
 * results are player icons, banner textures and objects, and the character and stadium bundles.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AssetBundleManager : Singleton<AssetBundleManager>, ISingleton {

	/// <summary>
	/// Kept loaded rather than unloaded, so that GetPlayerIcon can pull single textures from it on
	/// demand and PopulateImageAssets can unpack it later.
	/// </summary>
	AssetBundle m_abImageAssets =null;
	/// <summary>
	/// Filled by PopulateImageAssets or replaced wholesale by SetPlayerIconsPC; ReleaseImageAssets
	/// empties it.
	/// </summary>
	List<Texture2D> m_texPlayerIcons;
	
	[HideInInspector]
	public List<Texture2D> m_BannerTexture=null;
	
	/// <summary>
	/// Banner objects gathered from the gallery, ground and perimeter bundles; GetBannerAsset
	/// searches it by texture name.
	/// </summary>
	public List<CBannerObject>  m_lstOfBanners = null;
	
	public AssetBundle m_abCharacters =null;
	
	/// <summary>
	/// True only after PopulateImageAssets has filled the icon list; GetPlayerIcon uses it to
	/// choose a list lookup over a bundle load.
	/// </summary>
	bool m_bPlayerImagesLoaded =false;
	
	/// <summary>
	/// UnloadLoadedStadium maps stadium IDs 1, 2 and 3 to bundles 00, 01 and 02.
	/// </summary>
	public AssetBundle m_abStadium00 =null;
	public AssetBundle m_abStadium01 =null;
	public AssetBundle m_abStadium02 =null;
	public AssetBundle m_abStadium03 =null;
	public AssetBundle m_abStadium04 =null;
	public AssetBundle m_promotionalValues =null;
	/// <summary>
	/// Version numbers recorded for stadium bundles that are skipped while
	/// CGameFSM.skipStadiumdownload is set.
	/// </summary>
	public  int stadium01version = 0;
	public  int stadium02version = 0;
	public  int stadium00version = 0;
	public AssetBundle m_abUIPrefabs =null;
	
	/// <summary>
	/// -1 means no stadium scene has been loaded; LoadCurrentScene sets it.
	/// </summary>
	public int m_iLastLoadedStadium = -1;
	
	/// <summary>
	/// The two flags pick the list that the callback advances: essential and other both set means
	/// the other list, essential alone means the essential list, and essential unset means the main
	/// list whatever the other flag holds.
	/// </summary>
	bool m_bDownloadingOtherAssetbundles = false;
	bool m_bDowloadingEssentialAssetBundles = false;
	public bool DownloadingOtherAssetbundles {
		get { return m_bDownloadingOtherAssetbundles;}
		set { m_bDownloadingOtherAssetbundles = value;}
	}

	public bool DowloadingEssentialAssetBundles {
		get { return m_bDowloadingEssentialAssetBundles;}
		set { m_bDowloadingEssentialAssetBundles = value;}
	}
	/// <summary>
	/// The constructor is private and empty; fields get their starting values in OnInstanceCreated.
	/// </summary>
	private	AssetBundleManager()
	{

	}
	
	#region Unity3D Routines
	/// <summary>
	/// Resets the caches and markers to the empty "nothing loaded" state.
	/// </summary>
	public void OnInstanceCreated()
	{
		// Make Tex Arry
		m_texPlayerIcons = new List<Texture2D>();
		m_BannerTexture = new List<Texture2D>();
		m_lstOfBanners = new List<CBannerObject>();
		m_iLastLoadedStadium = -1;
		m_bPlayerImagesLoaded = false;
	}

	/// <summary>
	/// Stores the component's own list object, so a later ReleaseImageAssets clears that
	/// component's list too. m_bPlayerImagesLoaded is left as it was.
	/// </summary>
	public void SetPlayerIconsPC(PlayerCardIcons m_PlayerIconsPC)
	{
		m_texPlayerIcons =m_PlayerIconsPC.m_lstPlayerIcons;
	}
	
	#endregion
	
	#region Load Asset Bundle Data
	/// <summary>
	/// If the whole other list is loaded, tells the FSM and stops. When online (and calls aren't
	/// ignored), a new version number or no earlier record gives a fresh download. Otherwise the
	/// earlier record is reused: an empty link or the FromStreamingAssets marker opens the packaged
	/// file behind a progress popup, and any other link is reloaded with its stored version.
	/// Offline goes straight to that reuse step.
	/// </summary>
	public void LoadOtherAssetBundle()
	{
		if(!VersionData.Instance.AllOtherAssetBundlesLoaded()){
			if((!CGameFSM.ignorecalls)&&Singleton<NetworkManager>.Instance.IsOnline )
			{	
				// Example: the previous record holds version 4 and the current data holds 5 for
				// this index, so this is a fresh download; 5 against 5 reuses the record.
				if((VersionData.LastLoadedVersionDataInstance == null)||((VersionData.LastLoadedVersionDataInstance!=null)&&(VersionData.Instance.GetOtherVersionNumberCurrentBundle() != VersionData.LastLoadedVersionDataInstance.GetOtherVersionNumberCurrentBundle())))
				{
					DebugUtils.Log("Loading From CDN" , DebugColor.Aqua, DebugCategory.ALL);
					UploadManager.Instance.LoadOtherAssetBundle();
				}else{
					// FromStreamingAssets is a marker kept in place of a link, meaning the bundle
					// ships inside the build.
					if((string.IsNullOrEmpty(VersionData.LastLoadedVersionDataInstance.GetOtherCDNLinkCurrentBundle()))||(VersionData.LastLoadedVersionDataInstance.GetOtherCDNLinkCurrentBundle() =="FromStreamingAssets"))
					{
						DebugUtils.Log("Loading From Streaming Assets" , DebugColor.Aqua, DebugCategory.ALL);
						CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.ASSET_BUNDLE_DOWNLOAD_POPUP , null);
						UploadManager.Instance.DownloadAssetBundleFromStreamingAsset(VersionData.LastLoadedVersionDataInstance.GetOtherFileNameCurrentBundle(),VersionData.LastLoadedVersionDataInstance.GetOtherVersionNumberCurrentBundle());
					}else{
						DebugUtils.Log("Loading From Cache 2" , DebugColor.Aqua, DebugCategory.ALL);
						UploadManager.Instance.LoadOtherAssetBundle(VersionData.LastLoadedVersionDataInstance.GetOtherCDNLinkCurrentBundle(),VersionData.LastLoadedVersionDataInstance.GetOtherVersionNumberCurrentBundle());
					}
				}
			}else{
				// Offline path, with no version comparison; it relies on an earlier record being
				// present.
				if((string.IsNullOrEmpty(VersionData.LastLoadedVersionDataInstance.GetOtherCDNLinkCurrentBundle()))||(VersionData.LastLoadedVersionDataInstance.GetOtherCDNLinkCurrentBundle() =="FromStreamingAssets"))
				{
					DebugUtils.Log("Loading From Streaming Assets" , DebugColor.Aqua, DebugCategory.ALL);
					CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.ASSET_BUNDLE_DOWNLOAD_POPUP , null);
					UploadManager.Instance.DownloadAssetBundleFromStreamingAsset(VersionData.LastLoadedVersionDataInstance.GetOtherFileNameCurrentBundle(),VersionData.LastLoadedVersionDataInstance.GetOtherVersionNumberCurrentBundle());
				}else{
					DebugUtils.Log("Loading From Cache 2" , DebugColor.Aqua, DebugCategory.ALL);
					UploadManager.Instance.LoadOtherAssetBundle(VersionData.LastLoadedVersionDataInstance.GetOtherCDNLinkCurrentBundle(),VersionData.LastLoadedVersionDataInstance.GetOtherVersionNumberCurrentBundle());
				}

			}
		}
		else
		{
			CGameFSM.Instance.AllOtherAssetBundleDownloaded();
		}

	
	}

	
	/// <summary>
	/// Same decision tree as LoadOtherAssetBundle but for the essential list, plus skip handling on
	/// the streaming-assets path; no popup is shown here.
	/// </summary>
	public void LoadEssAssetBundle()
	{
		if(!VersionData.Instance.AllEssAssetBundlesLoaded()){
			
			if((!CGameFSM.ignorecalls)&&Singleton<NetworkManager>.Instance.IsOnline )
			{	
				
				if((VersionData.LastLoadedVersionDataInstance == null)||((VersionData.LastLoadedVersionDataInstance!=null)&&(VersionData.Instance.GetEssVersionNumberCurrentBundle() != VersionData.LastLoadedVersionDataInstance.GetEssVersionNumberCurrentBundle())))
				{
					DebugUtils.Log("LoadEssAssetBundle----- Loading From CDN" , DebugColor.Aqua, DebugCategory.ALL);
					UploadManager.Instance.LoadEssAssetBundle();
				}else{
					

					if((string.IsNullOrEmpty(VersionData.LastLoadedVersionDataInstance.GetEssCDNLinkCurrentBundle()))||(VersionData.LastLoadedVersionDataInstance.GetEssCDNLinkCurrentBundle() =="FromStreamingAssets"))
					{
						
						DebugUtils.Log("LoadEssAssetBundle----- Loading From Streaming Assets "	, DebugColor.Aqua, DebugCategory.ALL);
						string AssetName=VersionData.LastLoadedVersionDataInstance.GetEssFileNameCurrentBundle();
						// With skipping on, the three stadium bundles and five banner bundles
						// (platform suffix appended before comparing) are not opened. Other names
						// still load from streaming assets.
						if (CGameFSM.skipStadiumdownload)
						{
							if (AssetName.Equals(CGameSettings.AppendPlatform("Stadium00"))||AssetName.Equals(CGameSettings.AppendPlatform("Stadium01"))||AssetName.Equals(CGameSettings.AppendPlatform("Stadium02"))||AssetName.Equals(CGameSettings.AppendPlatform("banner"))||AssetName.Equals(CGameSettings.AppendPlatform("banner2"))||AssetName.Equals(CGameSettings.AppendPlatform("GroundBanner"))||AssetName.Equals(CGameSettings.AppendPlatform("GalleryBanner"))||AssetName.Equals(CGameSettings.AppendPlatform("PerimeterBanner")))
							{
								// Only the stadium names record a version; banner names are just
								// logged.
								if (AssetName.Equals(CGameSettings.AppendPlatform("Stadium00")))
								{
									stadium00version = VersionData.LastLoadedVersionDataInstance.GetEssVersionNumberCurrentBundle();
								}
								else if (AssetName.Equals(CGameSettings.AppendPlatform("Stadium01")))
								{
									stadium01version = VersionData.LastLoadedVersionDataInstance.GetEssVersionNumberCurrentBundle();
								}
								else if (AssetName.Equals(CGameSettings.AppendPlatform("Stadium02"))){
									stadium02version = VersionData.LastLoadedVersionDataInstance.GetEssVersionNumberCurrentBundle();
								}
								if (AssetName.Equals(CGameSettings.AppendPlatform("banner"))||AssetName.Equals(CGameSettings.AppendPlatform("banner2"))||AssetName.Equals(CGameSettings.AppendPlatform("GroundBanner"))||AssetName.Equals(CGameSettings.AppendPlatform("GalleryBanner"))||AssetName.Equals(CGameSettings.AppendPlatform("PerimeterBanner")))
								{
									Debug.Log("Skip.... "+AssetName);

								}
								// The index must advance before recursing, otherwise the same
								// skipped entry would be picked again forever. Several skipped
								// entries in a row recurse once each.
								VersionData.CurrentEssAssetBundleIndex++;
								LoadEssAssetBundle();
							}
							else
							{
								UploadManager.Instance.DownloadAssetBundleFromStreamingAsset(AssetName,VersionData.LastLoadedVersionDataInstance.GetEssVersionNumberCurrentBundle());
							}
						}
						else
						{
							UploadManager.Instance.DownloadAssetBundleFromStreamingAsset(AssetName,VersionData.LastLoadedVersionDataInstance.GetEssVersionNumberCurrentBundle());
						}
					}else{
						DebugUtils.Log("LoadEssAssetBundle------ Loading From Cache 1" , DebugColor.Aqua, DebugCategory.ALL);
						UploadManager.Instance.LoadEssAssetBundle(VersionData.LastLoadedVersionDataInstance.GetEssCDNLinkCurrentBundle(),VersionData.LastLoadedVersionDataInstance.GetEssVersionNumberCurrentBundle());
					}
				}
				
				
			}else{
				
				// Offline copy of the same streaming-assets and cache choice, with identical skip
				// rules.
				if((string.IsNullOrEmpty(VersionData.LastLoadedVersionDataInstance.GetEssCDNLinkCurrentBundle()))||(VersionData.LastLoadedVersionDataInstance.GetEssCDNLinkCurrentBundle() =="FromStreamingAssets"))
				{
					DebugUtils.Log("LoadEssAssetBundle----- Loading From Streaming Assets "	, DebugColor.Aqua, DebugCategory.ALL);
					string AssetName =VersionData.LastLoadedVersionDataInstance.GetEssFileNameCurrentBundle();
					if (CGameFSM.skipStadiumdownload)
					{
						if (AssetName.Equals(CGameSettings.AppendPlatform("Stadium00"))||AssetName.Equals(CGameSettings.AppendPlatform("Stadium01"))||AssetName.Equals(CGameSettings.AppendPlatform("Stadium02"))||AssetName.Equals(CGameSettings.AppendPlatform("banner"))||AssetName.Equals(CGameSettings.AppendPlatform("banner2"))||AssetName.Equals(CGameSettings.AppendPlatform("GroundBanner"))||AssetName.Equals(CGameSettings.AppendPlatform("GalleryBanner"))||AssetName.Equals(CGameSettings.AppendPlatform("PerimeterBanner")))
						{
							if (AssetName.Equals(CGameSettings.AppendPlatform("Stadium00")))
							{
								stadium00version = VersionData.LastLoadedVersionDataInstance.GetEssVersionNumberCurrentBundle();
							}
							else if (AssetName.Equals(CGameSettings.AppendPlatform("Stadium01")))
							{
								stadium01version = VersionData.LastLoadedVersionDataInstance.GetEssVersionNumberCurrentBundle();
							}
							else if (AssetName.Equals(CGameSettings.AppendPlatform("Stadium02"))){
								stadium02version = VersionData.LastLoadedVersionDataInstance.GetEssVersionNumberCurrentBundle();
							}
							if (AssetName.Equals(CGameSettings.AppendPlatform("banner"))||AssetName.Equals(CGameSettings.AppendPlatform("banner2"))||AssetName.Equals(CGameSettings.AppendPlatform("GroundBanner"))||AssetName.Equals(CGameSettings.AppendPlatform("GalleryBanner"))||AssetName.Equals(CGameSettings.AppendPlatform("PerimeterBanner")))
							{
								Debug.Log("Skip.... "+AssetName);
								
							}
							VersionData.CurrentEssAssetBundleIndex++;
							LoadEssAssetBundle();
						}
						else
						{
							UploadManager.Instance.DownloadAssetBundleFromStreamingAsset(AssetName,VersionData.LastLoadedVersionDataInstance.GetEssVersionNumberCurrentBundle());
						}
					}
					else
					{
						UploadManager.Instance.DownloadAssetBundleFromStreamingAsset(AssetName,VersionData.LastLoadedVersionDataInstance.GetEssVersionNumberCurrentBundle());
					}
				}else{
					DebugUtils.Log("LoadEssAssetBundle------ Loading From Cache 1" , DebugColor.Aqua, DebugCategory.ALL);
					UploadManager.Instance.LoadEssAssetBundle(VersionData.LastLoadedVersionDataInstance.GetEssCDNLinkCurrentBundle(),VersionData.LastLoadedVersionDataInstance.GetEssVersionNumberCurrentBundle());
				}
				
			}
		}
		else
		{
			CGameFSM.Instance.AllEssAssetBundleDownloaded();
		}
	}

	/// <summary>
	/// Main-list loader, built like the other two; its streaming-assets branch opens no popup.
	/// </summary>
	public void LoadAssetBundle()
	{
		DebugUtils.Log("Called LoadAssetBundle" , DebugColor.White, DebugCategory.ALL);
		StorageManager.Log("LOAD Asset Bundle");
		// Once every main bundle is loaded, the FSM is told and the chain stops here.
		if(!VersionData.Instance.AllAssetBundlesLoaded()){
			if((!CGameFSM.ignorecalls)&&Singleton<NetworkManager>.Instance.IsOnline )
			{	
				if((VersionData.LastLoadedVersionDataInstance == null)||((VersionData.LastLoadedVersionDataInstance!=null)&&(VersionData.Instance.GetVersionNumberCurrentBundle() != VersionData.LastLoadedVersionDataInstance.GetVersionNumberCurrentBundle())))
				{
					DebugUtils.Log("Called LoadAssetBundle  =========== 1" , DebugColor.White, DebugCategory.ALL);
					UploadManager.Instance.LoadAssetBundle();
				}else{
					if((string.IsNullOrEmpty(VersionData.LastLoadedVersionDataInstance.GetCDNLinkCurrentBundle()))||(VersionData.LastLoadedVersionDataInstance.GetCDNLinkCurrentBundle() =="FromStreamingAssets"))
					{
						DebugUtils.Log("Called LoadAssetBundle  =========== 2" , DebugColor.White, DebugCategory.ALL);
						UploadManager.Instance.DownloadAssetBundleFromStreamingAsset(VersionData.LastLoadedVersionDataInstance.GetFileNameCurrentBundle(),VersionData.LastLoadedVersionDataInstance.GetVersionNumberCurrentBundle());
					}else{
						DebugUtils.Log("Called LoadAssetBundle  =========== 3" , DebugColor.White, DebugCategory.ALL);
						DebugUtils.Log("LOAD Asset Bundle: Request to UploadManager:  OFFLINE || SAME VERSION", DebugColor.Black, DebugCategory.ALL);
						UploadManager.Instance.LoadAssetBundle(VersionData.LastLoadedVersionDataInstance.GetCDNLinkCurrentBundle(),VersionData.LastLoadedVersionDataInstance.GetVersionNumberCurrentBundle());
					}
				}
			}else{
				
				if((string.IsNullOrEmpty(VersionData.LastLoadedVersionDataInstance.GetCDNLinkCurrentBundle()))||(VersionData.LastLoadedVersionDataInstance.GetCDNLinkCurrentBundle() =="FromStreamingAssets"))
				{
					DebugUtils.Log("Called LoadAssetBundle  =========== 2" , DebugColor.White, DebugCategory.ALL);
					UploadManager.Instance.DownloadAssetBundleFromStreamingAsset(VersionData.LastLoadedVersionDataInstance.GetFileNameCurrentBundle(),VersionData.LastLoadedVersionDataInstance.GetVersionNumberCurrentBundle());
				}else{
					DebugUtils.Log("Called LoadAssetBundle  =========== 3" , DebugColor.White, DebugCategory.ALL);
					DebugUtils.Log("LOAD Asset Bundle: Request to UploadManager:  OFFLINE || SAME VERSION", DebugColor.Black, DebugCategory.ALL);
					UploadManager.Instance.LoadAssetBundle(VersionData.LastLoadedVersionDataInstance.GetCDNLinkCurrentBundle(),VersionData.LastLoadedVersionDataInstance.GetVersionNumberCurrentBundle());
				}
				
			}
		}
		else{
			StorageManager.Log("LOAD Asset Bundle: ALL Downloaded");
			CGameFSM.Instance.AllAssetBundleDownloaded();
			DebugUtils.Log("Called LoadAssetBundle end" , DebugColor.White, DebugCategory.ALL);
		}
	}

	#endregion
	
	#region PARSING DATA
	
	/// <summary>
	/// Appends every banner object without checking for duplicates; GetBannerAsset returns the
	/// first match.
	/// </summary>
	void setBannerObject(CBanners banner)
	{
		foreach(CBannerObject obj in banner.m_ListOfBanners)
		{
			m_lstOfBanners.Add(obj);
		}
	}


	#endregion
	
	/// <summary>
	/// Linear search by texture name; returns the first stored texture that matches, or null if
	/// none does.
	/// </summary>
	public Texture GetBannerAsset(CBannerObject a_obj)
	{
		Texture tex=null;
		
		foreach(CBannerObject banner in m_lstOfBanners)
		{
			if(banner.m_strTextureName==a_obj.m_strTextureName)
			{
				tex=banner.m_Texture;
				break;
			}
		}
		
		return tex;
		
	}

	/// <summary>
	/// Receives each loaded bundle. The routing name comes from VersionData.Instance at the current
	/// index (not the previous record), with the platform part removed. A null bundle caches
	/// nothing, but the index still advances below, so the chain moves past it.
	/// </summary>
	public void LoadAssetBundleLoadedCallBack(AssetBundle a_arrArgs)
	{
		DebugUtils.Log("LoadAssetBundleLoadedCallBack " , DebugColor.Black, DebugCategory.ALL);
		if(a_arrArgs != null)
		{
			string strAssetName=string.Empty;
			// The same flag combination as in the advancing step below picks which list's current
			// file name is read.
			if(Singleton<AssetBundleManager>.Instance.DowloadingEssentialAssetBundles){
				if(Singleton<AssetBundleManager>.Instance.DownloadingOtherAssetbundles){
					strAssetName = VersionData.Instance.GetOtherFileNameCurrentBundle();
				}else{
					strAssetName = VersionData.Instance.GetEssFileNameCurrentBundle();
				}
			}  
			else{
				strAssetName = VersionData.Instance.GetFileNameCurrentBundle();
			}
			
			strAssetName =  CGameSettings.RemovePlatform(strAssetName);
			
			DebugUtils.Log ("strAssetName " + strAssetName, DebugColor.Yellow, DebugCategory.ALL);
			// Names with no case fall to default, and their bundle is neither stored nor unloaded.
			switch(strAssetName)
			{
				case "ImageAssets"			:	LoadAndCacheImageAssets(a_arrArgs);
				break;
				case  "banner"				:	LoadAndCacheBannerAssets(a_arrArgs);
				break;	
				case  "GalleryBanner"			:	LoadAndCacheGallerAssets(a_arrArgs);
				break;
				case  "GroundBanner"			:	LoadAndCacheGroundAssets(a_arrArgs);
				break;
				case  "PerimeterBanner"			:	LoadAndCachePerimeterAssets(a_arrArgs);
				break;
				case  "banner2"			:	LoadAndCacheBanner2(a_arrArgs);
				break;

				case	"TeamData"			: LoadAndCacheTeamData(a_arrArgs);
				break;
				case	"TourDataNew"		: LoadAndCacheTourDataNew(a_arrArgs);
				break;
                case "WorldTourData": LoadAndCahceWorldTourData(a_arrArgs);
                break;
				case	"ObjAchiData"		:	LoadAndCacheObjAChivementData(a_arrArgs);
					break;
				
				case	"RewardValues"		:	
					LoadAndCacheRewardValues(a_arrArgs);
					break;
					
				// Stored without unpacking, so GetCharacter and GetCharacterAsync can load from it
				// later.
				case	"Characters"		:	m_abCharacters = a_arrArgs;
					DebugUtils.Log("Character Asset BUndle assigned" , DebugColor.White, DebugCategory.ALL);
					break;

				case "Stadium00"	:
					DebugUtils.Log("Stadium00 Loaded" , DebugColor.Yellow, DebugCategory.USER3);
					m_abStadium00 = a_arrArgs;
					break;
				case "Stadium01"	:
					DebugUtils.Log("Stadium01 Loaded" , DebugColor.Yellow, DebugCategory.USER3);
					m_abStadium01 = a_arrArgs;
					break;
				case "Stadium02"	:
					DebugUtils.Log("Stadium02 Loaded" , DebugColor.Yellow, DebugCategory.USER3);
					m_abStadium02 = a_arrArgs;
					break;
				case "Stadium03"	:
					DebugUtils.Log("Stadium03 Loaded" , DebugColor.Yellow, DebugCategory.USER3);
					m_abStadium03 = a_arrArgs;
					break;
				case "Stadium04"	:
					DebugUtils.Log("Stadium04 Loaded" , DebugColor.Yellow, DebugCategory.USER3);
					m_abStadium04 = a_arrArgs;
					break;
				default						:
				break;
			}
		}
		// Advances the index of the list that produced this bundle, then re-enters that list's
		// loader, which either requests the next bundle or reports the list complete.
		if(Singleton<AssetBundleManager>.Instance.DowloadingEssentialAssetBundles)
		{
			if(Singleton<AssetBundleManager>.Instance.DownloadingOtherAssetbundles){
				VersionData.CurrentOtherAssetBundleIndex++;
				LoadOtherAssetBundle();
			}else{
				VersionData.CurrentEssAssetBundleIndex++;
				DebugUtils.Log("VersionData.CurrentEssAssetBundleIndex Incrementing " + VersionData.CurrentEssAssetBundleIndex , DebugColor.Blue, DebugCategory.ALL);
				LoadEssAssetBundle();
			}

		}
		else
		{
			VersionData.CurrentAssetBundleIndex++;
			LoadAssetBundle();
		}
	}

	public void LoadAndCache_ImageAssets(AssetBundle a_obj)
	{
	}
	
	#region PARSING DATA
	/// <summary>
	/// Keeps the bundle without unpacking it; a null bundle is ignored.
	/// </summary>
	public void LoadAndCacheImageAssets(AssetBundle a_obj)
	{
		if(a_obj == null)
			return;
		m_abImageAssets = a_obj;
		
		DebugUtils.Log("Cacheing the image assets : " + m_abImageAssets, DebugColor.Yellow, DebugCategory.USER2);
	}

	/// <summary>
	/// Clearing the list lets the next PopulateImageAssets unpack the bundle again.
	/// </summary>
	public void ReleaseImageAssets()
	{
		m_texPlayerIcons.Clear();
		m_bPlayerImagesLoaded = false;
	}
	
	public void Populate_ImageAssets()
	{
	}

	/// <summary>
	/// Runs once per fill: a non-empty list returns early. Assets that aren't Texture2D become null
	/// entries through the as-cast, and GetPlayerIcon skips those.
	/// </summary>
	public void PopulateImageAssets ()
	{
		if(m_abImageAssets == null)
		{ 
			DebugUtils.Warning("m_abImageAssets is null");
			return;
		}

		
		DebugUtils.Log( "List size is :" + m_texPlayerIcons.Count, DebugColor.Yellow, DebugCategory.ALL);
		//already loaded.
		if(m_texPlayerIcons.Count > 0)
		{
			return;
		}
		
		
		object  [] AryTextures = m_abImageAssets.LoadAllAssets();
		
		foreach(object objTex in AryTextures)
		{
			m_texPlayerIcons.Add(objTex as Texture2D);
		}
		m_bPlayerImagesLoaded = true;
	}

	/// <summary>
	/// Appends every asset as a texture, then unloads the bundle with false, which frees the bundle
	/// but keeps the loaded textures alive. Each call appends again.
	/// </summary>
	public void LoadAndCacheBannerAssets(AssetBundle a_obj)
	{
		object  [] AryTextures = a_obj.LoadAllAssets();
		
		foreach(object objTex in AryTextures)
		{
			m_BannerTexture.Add(objTex as Texture2D);
		}
		a_obj.Unload(false);
	}
	/// <summary>
	/// Only assets whose exact type is GameObject are used, and the banner list from each one's
	/// CBanners component is appended to m_lstOfBanners.
	/// </summary>
	public void LoadAndCacheGallerAssets(AssetBundle a_obj)
	{
		object[] AryTextures = a_obj.LoadAllAssets();
		foreach(object objAssets in AryTextures)
		{
			if(objAssets.GetType()== typeof(GameObject))
			{
				GameObject obj=objAssets as GameObject;
				CBanners Banner=obj.GetComponent<CBanners>();
				setBannerObject(Banner);
			}
		}
		a_obj.Unload(false);
	}
	
	public void LoadAndCacheGroundAssets(AssetBundle a_obj)
	{
		object[] AryTextures = a_obj.LoadAllAssets();
		foreach(object objAssets in AryTextures)
		{
			if(objAssets.GetType()== typeof(GameObject))
			{
				GameObject obj=objAssets as GameObject;
				CBanners Banner=obj.GetComponent<CBanners>();
				setBannerObject(Banner);
			}
		}
		a_obj.Unload(false);
	}
	public void LoadAndCachePerimeterAssets(AssetBundle a_obj)
	{
		object[] AryTextures = a_obj.LoadAllAssets();
		foreach(object objAssets in AryTextures)
		{
			if(objAssets.GetType()== typeof(GameObject))
			{
				GameObject obj=objAssets as GameObject;
				CBanners Banner=obj.GetComponent<CBanners>();
				setBannerObject(Banner);
			}
		}
		a_obj.Unload(false);
	}

	/// <summary>
	/// Takes the first asset of exact type CIGTeamManagement. It first clears the player-ID list of
	/// each team in the current data, then installs a copy built by the copy constructor; break
	/// stops at that first match.
	/// </summary>
	public void LoadAndCacheTeamData(AssetBundle a_obj)
	{
		DebugUtils.Log("************** Load And Cache TeamData " , DebugColor.Green, DebugCategory.ALL);
        object[] AryTextures = a_obj.LoadAllAssets();

		foreach (object objTex in AryTextures)
		{
			if (objTex.GetType() == typeof(CIGTeamManagement))
			{
				if (CGameFSM.Instance.TeamData != null)
				{
					foreach (CIGTeam team in CGameFSM.Instance.TeamData.m_lstOfTeams)
					{
						team.m_lstOfIDPlayer.Clear();
					}
				}
                CGameFSM.Instance.TeamData = new CIGTeamManagement(objTex as CIGTeamManagement);
				break;
			}
		
		}
		
		a_obj.Unload(false);
	}

	public void LoadAndCacheBanner2(AssetBundle a_obj)
	{
		object  [] AryTextures = a_obj.LoadAllAssets();
		
		foreach(object objTex in AryTextures)
		{
			m_BannerTexture.Add(objTex as Texture2D);
		}
		a_obj.Unload(false);
	}

	/// <summary>
	/// Every asset of exact type CToursData is passed to the FSM, in the bundle's order.
	/// </summary>
	public void LoadAndCacheTourDataNew(AssetBundle a_obj)
	{
		object[] AryTextures = a_obj.LoadAllAssets();
		
		foreach(object objAssets in AryTextures)
		{
			if(objAssets.GetType() == typeof(CToursData))
			{
				CGameFSM.Instance.SetTourData(objAssets as CToursData);
			}
		}			
		a_obj.Unload(false);
		
	}

    public void LoadAndCahceWorldTourData(AssetBundle a_obj)
    {
        object[] AryTextures = a_obj.LoadAllAssets();

        foreach (object objAssets in AryTextures)
        {
            if (objAssets.GetType() == typeof(CWorldTourData))
            {
                CGameFSM.Instance.SetWorldTourData(objAssets as CWorldTourData);
            }
        }
        a_obj.Unload(false);

    }

	/// <summary>
	/// Each objective asset is set up together with the user's stored objective data.
	/// </summary>
	public void LoadAndCacheObjAChivementData(AssetBundle a_obj)
	{
		
		object[] AryTextures = a_obj.LoadAllAssets();
		
		foreach(object objAssets in AryTextures)
		{
			if(objAssets.GetType() == typeof(CObjectiveAndAchievementData))
			{
				CAchievementAndObjectiveManager.Instance.InitialSetup(objAssets as CObjectiveAndAchievementData, CUserProfileRC.Instance.UserObjectivesData);
			}
		}
		a_obj.Unload(false);
		
	}
	
	/// <summary>
	/// A null bundle returns early. Each CRewardValues asset replaces the FSM's values with a copy.
	/// </summary>
	public void LoadAndCacheRewardValues(AssetBundle a_obj)
	{
		DebugUtils.Log("LoadAndCacheRewardValues 0000000" , DebugColor.Black, DebugCategory.ALL);
		if(a_obj == null)
			return;
		
		DebugUtils.Log("LoadAndCacheRewardValues 1111111" , DebugColor.Black, DebugCategory.ALL);
		
		
		object[] AryTextures = a_obj.LoadAllAssets();
		
		
		DebugUtils.Log("Array length = " + AryTextures.Length , DebugColor.Yellow, DebugCategory.ALL);
		
		foreach(object objAssets in AryTextures)
		{
			DebugUtils.Log("LoadAndCacheRewardValues 444444 " + objAssets.GetType(),DebugColor.Black, DebugCategory.ALL);
			DebugUtils.Log("a_obj.GetType == " + objAssets.GetType() + "" + typeof(CRewardValues),DebugColor.Yellow, DebugCategory.ALL);
			if(objAssets.GetType() ==typeof (CRewardValues))
			{
				
				DebugUtils.Log("LoadAndCacheRewardValues 2222222",DebugColor.Black, DebugCategory.ALL);
				CGameFSM.Instance.m_RewardValues = new CRewardValues(objAssets as CRewardValues);
			}
		}
		DebugUtils.Log("LoadAndCacheRewardValues 333333",DebugColor.Black, DebugCategory.ALL);
		a_obj.Unload(false);
	}


	
	/// <summary>
	/// Only scans and logs matching assets before unloading; no value is stored.
	/// </summary>
	public void LoadAndCashPromotionalValues(AssetBundle a_obj)
	{
		DebugUtils.Log("Called LoadAndCashPromotionalValues...",DebugColor.Yellow, DebugCategory.ALL);
		if(a_obj == null)
		{
			DebugUtils.Log("a_obj == null",DebugColor.Yellow, DebugCategory.ALL);
			return;
		}

		object[] AryTextures = a_obj.LoadAllAssets();
		
		
		DebugUtils.Log("Array length = " + AryTextures.Length,DebugColor.Yellow, DebugCategory.ALL);
		
		foreach(object objAssets in AryTextures)
		{
			DebugUtils.Log("a_obj.GetType == " + objAssets.GetType() + "" + typeof(CPromotionalPopupValues),DebugColor.Yellow, DebugCategory.ALL);
			if(objAssets.GetType() ==typeof (CPromotionalPopupValues))
			{
				
				DebugUtils.Log("Found Object of type => " + typeof(CPromotionalPopupValues),DebugColor.Yellow, DebugCategory.ALL);
			}
		}
		
		a_obj.Unload(false);
	}
	#endregion
	
	#region IMAGE ACCESS FUNCTIONS
	
	public Texture2D GetPlayer_Icon (string a_strPlayerID)
	{
		return null;
	}
	
	/// <summary>
	/// Once the list is populated, it returns the first non-null texture whose name equals the ID,
	/// or null. Before that, it loads the asset straight from the bundle by name, and the result is
	/// null if that asset isn't a Texture2D.
	/// </summary>
	public Texture2D GetPlayerIcon (string a_strPlayerID)
	{

		if(m_abImageAssets == null)
		{ 
			DebugUtils.Warning("m_abImageAssets is null");
			return null;
		}
		
		if(m_bPlayerImagesLoaded && m_texPlayerIcons!=null && m_texPlayerIcons.Count>0)
		{
			return m_texPlayerIcons.FirstOrDefault(item =>item != null && item.name.Equals(a_strPlayerID));
		}
		else
		{
			if(m_abImageAssets!=null)
			return m_abImageAssets.LoadAsset(a_strPlayerID) as Texture2D;
		}
		return null;
	}
	
	#endregion
	
	#region CHARACTERS
	
	/// <summary>
	/// Synchronous load by name from the characters bundle; the callback must have stored that
	/// bundle first.
	/// </summary>
	public UnityEngine.Object GetCharacter(string a_strCharacterName)
	{
		return m_abCharacters.LoadAsset(a_strCharacterName);
	}
	
	
	/// <summary>
	/// Returns the request at once; the caller polls or yields on it for the asset.
	/// </summary>
	public AssetBundleRequest GetCharacterAsync(string a_strCharacterName)
	{
		return m_abCharacters.LoadAssetAsync(a_strCharacterName, typeof(UnityEngine.Object));
	}
	
	/// <summary>
	/// Unload(false) drops the bundle but keeps characters already loaded from it.
	/// </summary>
	public void UnloadAllCharacters()
	{
		m_abCharacters.Unload(false);
	}
	
	#endregion
	
	#region LEVELS
	
	/// <summary>
	/// Returns null when no stadium is chosen (-1). IDs outside 1 to 3 only log a warning and still
	/// proceed. The stadium ID is recorded for UnloadLoadedStadium, and the same scene index is
	/// then loaded additively whatever the ID.
	/// </summary>
	public AsyncOperation LoadCurrentScene()
	{
		if(CGameSettings.CurrentStadiumID == -1)
		{
			DebugUtils.Warning("Trying to Unload Stadium; Dont have a current loaded stadioum index");
			return null;
		}
		if(CGameSettings.CurrentStadiumID <=0 || CGameSettings.CurrentStadiumID >3)
		{
			DebugUtils.Warning("incorrect index of last loaded stadium for mobile");
		}
		m_iLastLoadedStadium = CGameSettings.CurrentStadiumID;

		DebugUtils.Log("Gonna start statium Loadall complete + and now starting additive async", DebugColor.Black, DebugCategory.ALL);
		return SceneManager.LoadSceneAsync(CGameSettings.EGameScenes.GameScene_00_PartOfGame.ToInt(), LoadSceneMode.Additive);
	}
	
	/// <summary>
	/// IDs 1 to 3 unload bundles 00 to 02 with true, which also destroys objects loaded from them.
	/// Other IDs warn and do nothing. m_iLastLoadedStadium is not reset.
	/// </summary>
	public void UnloadLoadedStadium()
	{
		if(m_iLastLoadedStadium <=0 || m_iLastLoadedStadium >3)
		{
			DebugUtils.Warning("Trying to Unload Stadium; Dont have a current loaded stadioum index for mobile");
		}
		switch(m_iLastLoadedStadium)
		{
		case 1:
			m_abStadium00.Unload(true);
			break;
		case 2:
			m_abStadium01.Unload(true);
			break;
		case 3:
			m_abStadium02.Unload(true);
			break;
		}
		
		
	}
	
	/// <summary>
	/// Drops all three caches; OnInstanceCreated must run again before any method that uses them.
	/// </summary>
	public void TryingToDeleteData (){
		m_texPlayerIcons =null;
		m_BannerTexture=null;
		m_lstOfBanners= null;
	}
	
	#endregion LEVELS
	
	/// <summary>
	/// The page passed in must be a CGenericNetworkErropPopupupPage, or the cast throws. The
	/// loading page's text is hidden only if that page exists.
	/// </summary>
	public void ShowUserOfflineErrorPopup(CUIPage a_Page)
	{
		CGenericNetworkErropPopupupPage pageError = (CGenericNetworkErropPopupupPage)a_Page;
		pageError.ShowPopUp("Internet Connectivity Lost", CGenericNetworkErropPopupupPage.eMessageType.Error, "Internet Connectivity Lost",false);
		pageError.OnInternetConnectionLostRetry();

		CUIPage	pageLoading = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum (CUIPage.EUIPageId.GameLoading);
		
		if(pageLoading!=null)
		{	
			((CLoadingPage)pageLoading).m_LoadingText.gameObject.SetActive(false);
		}
		
	}

	/// <summary>
	/// Builds a file URL under the Android folder of streaming assets.
	/// </summary>
	public static string GetStreamingAssetPath(string a_AssetName)
	{
		string path = AddSchemeAndPath("file:/", System.IO.Path.Combine(Application.streamingAssetsPath + "/Android/" , a_AssetName));
		DebugUtils.Log("Getting file from : " + path , DebugColor.Black, DebugCategory.ALL);
		return path;
	}

	/// <summary>
	/// Joins a scheme and a path without doubling the slash. Example: "file:/" with "/data/x" gives
	/// "file:/data/x", and an empty path gives just "file:/".
	/// </summary>
	public static string AddSchemeAndPath(string scheme, string path)
	{
		if (string.IsNullOrEmpty(path))
		{
			return scheme;
		}
		
		if (path[0] == '/')
		{
			return scheme + path.Substring(1);
		}
		
		return scheme + path;
	}
}
