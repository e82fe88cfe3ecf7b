// Stand-in for the AdMob ads object that the Shop and GamePlay scenes hold; no ad service is reached.
using System;
using UnityEngine;

public class Admob_Ads : MonoBehaviour
{
	void show_interstitial() { Console.WriteLine("Admob: interstitial"); }
}
