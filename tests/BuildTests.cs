/*
 * Checks that, once a frame runs, the views set on a CameraSwitch end up in the camswitch-tagged
 * CamScript, and that CamClick then changes which single view is active.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildTests : SceneTest
{
    [Fact]
    public void CameraSwitchHandsItsCamerasToCamScriptWhichCyclesViews()
    {
        CamScript cams = Make("CamManager", tag: "camswitch").AddComponent<CamScript>();
        cams.cameraManual = new GameObject[4];
        GameObject[] views = Enumerable.Range(0, 4).Select(i => Make("Cam" + i)).ToArray();
        Make("Switch").AddComponent<CameraSwitch>().mycams = views;
        Frames(0.1f);

        Assert.Equal(views, cams.cameraManual);
        // Four clicks expect views 1, 2 and 3, then a wrap back to 0.
        foreach (int shown in new[] { 1, 2, 3, 0 })
        {
            cams.CamClick();
            Assert.Equal(new[] { shown }, Enumerable.Range(0, 4).Where(i => views[i].activeSelf));
        }
    }
}
