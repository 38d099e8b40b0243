/*
 * Adds a scoreboard request that fetches the scores at a given list of ranks. It signs the
 * parameters with the secret key the way the base service does, and sends them as a GET request
 * through the shared REST connector.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp.connection;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;
using com.shephertz.app42.paas.sdk.csharp.util;



	
	public class ExtendedScoreService : ScoreBoardService
	{
		public ExtendedScoreService(string apiKey, string secretKey): base(apiKey ,secretKey)
	  	{
			this.apiKey = apiKey;
			this.secretKey = secretKey;
			version = "1.0";
			resource = "game/scoreboard";
		}
		
		/// <summary>
		/// Each rank becomes a string in a JSON array, so ranks 1 and 5 give ["1","5"]. The
		/// signature covers the game name, but the query copy is taken before the name is added,
		/// because the name travels in the URL path instead.
		/// </summary>
		public void GetScoresByUserRanking(string gameName, IList<long> rankList, App42CallBack callBack)
		{
			Dictionary<String, String> dictionary = base.PopulateSignParams();
			Dictionary<String, String> metaHeaderDictionary = base.PopulateMetaHeaderParams();
			
			Dictionary<String, String> headerCheckSumDic = new Dictionary<string, string>();
			headerCheckSumDic = base.Merge(dictionary, metaHeaderDictionary);
			
			SimpleJSON.JArray rankJsonArr=new SimpleJSON.JArray();
			for(int i=0;i<rankList.Count;i++)
			{
				rankJsonArr.Add(rankList[i]+"");
			}
			dictionary.Add("rankList",rankJsonArr.ToString());
			
			Dictionary<String, String> dicwithoutname =new Dictionary<string, string>(dictionary);
			dictionary.Add("name", gameName.ToString());


			
			string sign = Util.Sign(this.secretKey, dictionary);
	        headerCheckSumDic.Add("signature" , sign);
			String url = this.version + "/" + this.resource + "/" + gameName.ToString() + "/rankers/rankarray";
			RESTConnectorWWW.GetInstance().ExecuteGet(url, dicwithoutname, dictionary, headerCheckSumDic, callBack);
		}
}
