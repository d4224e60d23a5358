/*
 * Acts as a persistent singleton bridge between Unity and the Android activity. Awake keeps the
 * first instance across scene loads and caches the current activity in the static s_jo. The other
 * methods call named static Java methods on it for ads, banners, icons and purchases. SwitchPay
 * and buysuccess take string values from the Java side. The class also offers isNewDay and a
 * percent roll.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIData : MonoBehaviour {
	public static UIData _Instance = null;
	public int Switch = 0;
	public  static AndroidJavaObject s_jo = null;
	void Awake () {
		if (_Instance == null) {
			DontDestroyOnLoad (gameObject);
			_Instance = this;
		} else if (_Instance != this) {
			// A duplicate from a reloaded scene destroys itself, but Destroy takes effect at the
			// end of the frame, so AndroidSingle below still runs; s_jo is static and fetched only
			// once.
			Destroy (gameObject);
		}
		AndroidSingle ();
		print ("awake");
	}

	public void AndroidSingle(){
		if (s_jo == null) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			s_jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			if(s_jo==null){
				Debug.LogError("get static object fail***");
			}else{
				Debug.Log("jni init finish");
			}

		}
	}
	public  void ShowAd(string a){
		Debug.Log ("调用安坐原生==========" + a);
		s_jo.CallStatic("showAdInGame",a);
	}
	//2 视频广告
	public void ShowAdXX()
	{
		Debug.Log("开始调用安卓");
		s_jo.CallStatic("showVideoInGame");
		Debug.Log("显示广告1");
	}

	public  void ShowAdZS(){
		Debug.Log ("开始调用安卓");
		s_jo.CallStatic("exitGame","2");
		Debug.Log ("显示广告2");
	}

	//3 banner广告
	public void ShowAdBN()
	{
		Debug.Log ("开始调用安卓");
		if (s_jo != null) {
			s_jo.CallStatic ("showBannerInGame");
		}
		Debug.Log ("显示广告3");
	}
	public void hideAdBN()
	{
		Debug.Log ("开始调用安卓");
		if (s_jo != null) {
			s_jo.CallStatic ("hideBannerInGame");
		}
		Debug.Log ("显示广告4");
	}	
	//5 原生图标广告
	public void showAdicon()
	{
		Debug.Log("显示原生icon");
		if(s_jo!=null) {
			s_jo.CallStatic("showAdiconInGame");
		}
	}
	
	public void hideAdicon()
	{
		Debug.Log ("隐藏原生icon");
		if (s_jo != null) {
			s_jo.CallStatic ("hideAdiconInGame");
		}
	}


	//从安卓传回Android广告开关
	public void SwitchPay(string b)
	{
		Switch=int.Parse(b);
		Debug.Log ("==========java调用Unity+++++++++==call set ad switchUnity"+b);
	}
	//java调用unity
	public void UnityStar()
	{
		s_jo.CallStatic("JavaStar");
		Debug.Log ("==========调用java+++++++++==JavaStar");
	}


	public void buyshow(string pid){		
		s_jo.CallStatic ("startbuy", pid);
	}
	public static bool isNewDay()    
	{           
		         
		// Appends today's long date to the slash-separated AllDay list; this returns true on the
		// first call of each day and false afterwards, and the list grows by one entry per day.
		if (!PlayerPrefs.GetString ("AllDay").Contains (DateTime.Now.ToLongDateString ())) {   
			PlayerPrefs.SetString ("AllDay", PlayerPrefs.GetString ("AllDay") + '/' + DateTime.Now.ToLongDateString ());                 
			return true;            
		} else           
		{                
			return false;           
		}   
	} 
	//退出游戏时显示广告
	public void QuitGame()
	{
		Debug.Log ("开始调用安卓");
		s_jo.CallStatic("QuitGame");
		Debug.Log ("退出游戏");
	}

	
	// Update is called once per frame
	void Update () {
	
	}
	//调用概率  
	public bool Probability(int percent){
		// Range is 1 to 100 inclusive, so Probability(30) is true for 30 of 100 rolls.
		int a = UnityEngine.Random.Range (1, 101);
		if (a <= percent) {
			return true;
		}
		return false;
	}

	//购买成功调用
	public void buysuccess(string pid){
		 // Finds the menu by object name, so the purchase result reaches MenuController only in a
		 // scene with an object named menucontroller.
		 var menu = GameObject.Find ("menucontroller");
		if (pid == "removeads") {			
			menu.GetComponent<MenuController>().buysuccess(pid);
		}
	}
}
