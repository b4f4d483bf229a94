/*
 * Connects to Google Play games services through GooglePlayConnection and GooglePlayManager to
 * submit to and show one leaderboard. Connection state lives in private flags. The connected
 * callback sets IsGameCenterReady. A disconnect sets HasGameCenterAuthFailed, which stops
 * LoginToGameCenter from trying again. IsLeaderboardRequested holds a leaderboard request until
 * connection. Score calls return silently until ready, and plugin exceptions are caught and logged
 * as warnings.
 */
using UnityEngine;

public class iOSManagers
{
    private bool IsiCloudReady { get; set; }
    private bool IsGameCenterReady { get; set; }
    private bool HasGameCenterAuthFailed { get; set; }
    private bool IsLeaderboardRequested { get; set; }


    private void InitGameCenter()
    {
        IsGameCenterReady = false;
        try
        {
            // Handlers are removed before being added, so repeated calls, such as from
            // ShowLeaderBoard, never attach them twice; removing a handler that was never attached
            // does nothing.
            GooglePlayConnection.ActionPlayerConnected -= OnAuthFinished;
            GooglePlayConnection.ActionPlayerDisconnected -= OnAuthFailed;
            GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
            GooglePlayConnection.ActionPlayerConnected += OnAuthFinished;
            GooglePlayConnection.ActionPlayerDisconnected += OnAuthFailed;
            GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

            GooglePlayConnection.Instance.Connect();
        }
        catch (System.Exception ex)
        {
            Debug.LogWarningFormat("Error initializing game center: {0}", ex.Message);
        }
    }

    private void OnAuthFinished()
    {
        IsGameCenterReady = true;
        // A leaderboard asked for before connection is shown now.
        if (this.IsLeaderboardRequested)
        {
            this.ShowLeaderBoard();
        }
        Debug.LogFormat("Player authenticated. Id: {0}, Alias: {1}", GooglePlayManager.Instance.player.playerId, GooglePlayManager.Instance.player.name);
    }

    private void OnAuthFailed()
    {
        HasGameCenterAuthFailed = true;
        Debug.LogFormat("Player auth failed");
    }

    private void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        if (result.IsSuccess)
        {
            Debug.Log("Connected!");
        }
        else
        {
            Debug.Log("Connection failed with code: " + result.code.ToString());
        }
    }


    private int GetScore()
    {

        GPScore score = null;
        try
        {
            if (IsGameCenterReady)
            {
                score = GooglePlayManager.Instance.GetLeaderBoard(Constants.LEADERBOARD_ID).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogWarningFormat("Error getting leaderboard score from game center: {0}", ex.Message);
        }
        // Returns -1 when not connected, on error, or when no score is stored.
        return score == null ? -1 : (int)score.LongScore;
    }

    public void UpdateGameCenterScore()
    {
        if (!this.IsGameCenterReady)
        {
            return;
        }
        try
        {
            int score = GetScore();
            // -1 counts as lower than any positive high score, so a saved 42 against a board score
            // of 30 or -1 is submitted.
            if (Engine.Instance.HighScore > 0 && score < Engine.Instance.HighScore)
            {
                SubmitScoreToLeaderboard(Engine.Instance.HighScore);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogWarningFormat("Error logging on to game center: {0}", ex.Message);
        }
    }
    public void LoginToGameCenter()
    {
        try
        {
            if (!IsGameCenterReady && !GooglePlayConnection.Instance.IsConnected && !HasGameCenterAuthFailed)
            {
                InitGameCenter();
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogWarningFormat("Error logging on to game center: {0}", ex.Message);
        }
    }

    public void ShowLeaderBoard()
    {
        // Unlike LoginToGameCenter, this retries the connection even after an earlier failure, and
        // it remembers the request.
        if (!IsGameCenterReady)
        {
            this.IsLeaderboardRequested = true;
            InitGameCenter();
            return;
        }
        try
        {
            // Shown only on the home screen; elsewhere the request is dropped, because the finally
            // block clears the flag.
            if (Engine.Instance.UIManager.IsHomeScreen())
            {
                GooglePlayManager.Instance.ShowLeaderBoardById(Constants.LEADERBOARD_ID);     
            }
        }catch(System.Exception ex)
        {
            Debug.LogWarningFormat("Error showing game center leaderboard: {0}", ex.Message);
        }
        finally
        {
            this.IsLeaderboardRequested = false;
        }
    }

    public void SubmitScoreToLeaderboard(int score)
    {
        // Scores made while disconnected are not queued; UpdateGameCenterScore can later push the
        // saved high score.
        if (!this.IsGameCenterReady)
        {
            return;
        }
        try
        {
            GooglePlayManager.Instance.SubmitScoreById(Constants.LEADERBOARD_ID, score);
        }
        catch (System.Exception ex)
        {
            Debug.LogWarningFormat("Error reporting game center score: {0}", ex.Message);
        }
    }
}
