/*
 * Sends gameplay events to the Analytic service and times each run. One persistent instance is
 * created on demand from a resource prefab. StartPlayTime must come before EndSession: it restarts
 * a one-second coroutine chain that counts seconds into duration, and EndSession stops the chain
 * and posts coin, height and duration both raw and grouped into ranges.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GameAnalytic : MonoBehaviour {
	
	static GameAnalytic sharedInstance = null;
	
	public static GameAnalytic action{
		get{
			if(sharedInstance==null){
				GameObject g = (GameObject)Instantiate(Resources.Load("Data/GameAnalytic"),Vector3.zero,Quaternion.identity);
				sharedInstance = g.GetComponent<GameAnalytic>();
				g.name = "GameAnalytic";
			}
			return sharedInstance;
		}
	}
	
	void Start () {
		DontDestroyOnLoad(gameObject);
	}
	/// <summary>
	/// Whole seconds since the last StartPlayTime, which is the only place it is zeroed.
	/// </summary>
	int duration;
	// Update is called once per frame
	void Update () {
	
	}
	
	public void StartPlayTime() {
		// A coroutine started by name can be stopped by name, so an earlier count halts before the
		// reset and repeated calls never run two counters.
		StopCoroutine("timeCount");
		duration = 0;
		StartCoroutine("timeCount");
		print("Start time : "+duration);
	}

	/// <summary>
	/// Each pass waits a second, counts it, then starts a fresh copy of itself by name, so one
	/// StopCoroutine("timeCount") ends the whole chain.
	/// </summary>
	IEnumerator timeCount() {
		yield return new WaitForSeconds(1.0f);
		duration++;
		StartCoroutine("timeCount");
	}
	
	public void EndSession(int coin, int height) {
		
		StopCoroutine("timeCount");

		Dictionary<string, string> segment = new Dictionary<string, string>();
		segment.Add ("coin", coin.ToString ());		//real coin
		
		string temp="0 - 10";
		if(coin==0)
		{
			temp="0";
		}
		else if(coin<=10)
		{
			temp="1 - 10";
		}
		else if(coin<=20)
		{
			temp="11 - 20";
		}
		else if(coin<=50)
		{
			temp="21 - 50";
		}
		else
		{
			// Above 50, coins fall into 50-wide ranges and an exact multiple closes its range: 100
			// gives quotient 2, remainder 0, so "51 - 100", while 101 gives "101 - 150".
			int checkModula =coin%50;	
			int getInt= (coin/50);

			if(checkModula==0)
			{
				temp=((getInt-1)*50)+1+" - "+((getInt)*50);
			}
			else
			{
				temp=((getInt)*50)+1+" - "+((getInt+1)*50);
			}
		}
		segment.Add("roundedCoin",temp);
		segment.Add ("height", height.ToString ());
		
		string tempH="0 - 100";
		// Heights group into 200-wide ranges up to 3000; 200 and below, negatives included, land
		// in the first.
		if(height<=200)
		{
			tempH="0 - 200";
		}
		else if(height<=400)
		{
			tempH="201 - 400";
		}
		else if(height<=600)
		{
			tempH="401 - 600";
		}
		else if(height<=800)
		{
			tempH="601 - 800";
		}
		else if(height<=1000)
		{
			tempH="801 - 1000";
			
		}
		else if(height<=1200)
		{
			tempH="1001 - 1200";
			
		}
		else if(height<=1400)
		{
			tempH="1201 - 1400";
			
		}
		else if(height<=1600)
		{
			tempH="1401 - 1600";
			
		}
		else if(height<=1800)
		{
			tempH="1601 - 1800";
			
		}
		else if(height<=2000)
		{
			tempH="1801 - 2000";
			
		}
		else if(height<=2200)
		{
			tempH="2001 - 2200";
			
		}
		else if(height<=2400)
		{
			tempH="2201 - 2400";
			
		}
		else if(height<=2600)
		{
			tempH="2401 - 2600";
			
		}
		else if(height<=2800)
		{
			tempH="2601 - 2800";
			
		}
		else if(height<=3000)
		{
			tempH="2801 - 3000";
			
		}
		else
		{
			tempH=" > 3001";
		}
		segment.Add("roundedHeight",tempH);
		segment.Add ("duration", duration.ToString ());	
		
		
		
		
		string temps="0 - 10";
		if(duration==0)
		{
			temps="0";
		}
		else if(duration<=10)
		{
			temps="1 - 10";
		}
		else if(duration<=20)
		{
			temps="11 - 20";
		}
		else if(duration<=30)
		{
			temps="21 - 30";
		}
		else if(duration<=60)
		{
			temps="31 - 60";
		}
		else
		{
			// Past 60 seconds the same rule uses 60-wide ranges: 125 seconds gives quotient 2,
			// remainder 5, so "121 - 180".
			int checkModula =duration%60;	
			int getInt= (duration/60);
			
			if(checkModula==0)
			{
				temps=((getInt-1)*60)+1+" - "+((getInt)*60);
			}
			else
			{
				temps=((getInt)*60)+1+" - "+((getInt+1)*60);
			}
		}
		segment.Add("roundedDuration",temps);
		
		// A failed post is caught and logged so play goes on; StartGame and SwitchSound post
		// without this guard, so their exceptions reach the caller.
		try{
			Analytic.instance.PostEvent("EndSession",segment);
			print ("Anlytic EndSession:(coin:"+coin+"),(height:"+height+"),(duration:"+duration+")");
		}catch{
			print("Anlytic error : Can't PostEvent(\"EndSession\" ");
		}
	}
	
	public void UseExtra(string extra){
		Dictionary<string, string> segment = new Dictionary<string, string>();
		segment.Add ("Extra", extra);		
		try{
			Analytic.instance.PostEvent("UseExtra",segment);
			print ("Anlytic UseExtra:("+extra+")");
		}catch{
			print("Analytic error : Can't PostEvent(\"UseExtra\",segment)");
		}
	}
	
	public void BuyExtra(string extra, int price){
		Dictionary<string, string> segment = new Dictionary<string, string>();
		segment.Add ("Extra", extra);
		segment.Add ("Price", price.ToString());
		try{
			Analytic.instance.PostEvent("BuyExtra",segment);
			print ("Anlytic BuyExtra:("+extra+","+price+")");
		}catch{
			print("Analytic error : Can't PostEvent(\"BuyExtra\",segment)");
		}
	}
	
	public void StartGame(){
		Analytic.instance.PostEvent("StartGame");
		print ("Anlytic StartGame");
	}
	
	public void SwitchSound(bool bg, bool effect){
		Dictionary<string, string> segment = new Dictionary<string, string>();
		segment.Add ("Background", bg.ToString());
		segment.Add ("Effect", effect.ToString ());
		Debug.Log (segment.Count);
		Analytic.instance.PostEvent("Sound",segment);
		print ("Anlytic Sound:("+bg+","+effect+")");
	}
	
}
