/*
 * On click, asks the SALevelLoader singleton to load levelName.
 */
using UnityEngine;

public class SALoadedSceneOnClick : SAOnClickAction {
    public string levelName;

    protected override void  OnClick()
    {
        SA_Singleton<SALevelLoader>.instance.LoadLevel(levelName);
    }
}
