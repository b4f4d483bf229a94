/*
 * Sends a game-over custom event to Unity Analytics carrying the score, reusing one dictionary
 * whose score entry is overwritten on each call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class UnityAnalyticsManager
{
    private const string GAME_OVER = "game.over";
    private const string SCORE_KEY = "score";

    private IDictionary<string, object> gameOverDict;

    public UnityAnalyticsManager()
    {
        gameOverDict = new Dictionary<string, object>();
        gameOverDict.Add(SCORE_KEY, 0);
    }

    public void ReportGameOver(int score, int secondsElapsed)
    {
        // Any exception is caught and logged as a warning, so a reporting failure does not reach
        // the caller.
        try
        {
            gameOverDict[SCORE_KEY] = score;
            Analytics.CustomEvent(GAME_OVER, gameOverDict);
        }
        catch (Exception ex)
        {
            Debug.LogWarningFormat("Error reporting game over event to Unity Analytics: {0}", ex.Message);
        }
    }
}
