// Stands in for the Chartboost ads plugin: showing an interstitial prints a line.
using UnityEngine;

namespace Chartboost
{
	public static class CBBinding
	{
		public static void showInterstitial(string location)
		{
			Debug.Log("Chartboost: interstitial at " + location);
		}
	}
}
