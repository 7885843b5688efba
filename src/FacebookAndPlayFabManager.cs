/*
 * Sends and reads the player's braapScore statistic through PlayFab and logs any error report. A
 * read copies the value into the SampleScene component's userScore, so both components must sit on
 * one GameObject, as Scene.build makes them.
 */
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

public class FacebookAndPlayFabManager : MonoBehaviour
{

	public void GetStatistics()
	{
		PlayFabClientAPI.GetPlayerStatistics(new GetPlayerStatisticsRequest(), statisticsResult, playFabError);
	}

	void statisticsResult(GetPlayerStatisticsResult result)
	{
		foreach (StatisticValue statistic in result.Statistics)
		{
			// Other statistics are skipped, and with no braapScore userScore stays as it was.
			if (statistic.StatisticName == "braapScore")
			{
				GetComponent<SampleScene>().userScore = statistic.Value;
			}
		}
	}

	public void UpdateBraapScore(int score)
	{
		List<StatisticUpdate> statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = "braapScore", Value = score } };
		PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest { Statistics = statistics }, result => Debug.Log("braapScore sent: " + score), playFabError);
	}

	public void playFabError(PlayFabError error)
	{
		Debug.Log(error.GenerateErrorReport());
	}
}
