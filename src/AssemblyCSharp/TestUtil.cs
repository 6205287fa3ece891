/*
 * Maps a debug command string to a developer action: printing task state, showing the FPS window
 * on a new NGUI panel, logging enlarged scene objects, opening a test UI at the top-left anchor,
 * or turning on download logging.
 */
using System;
using UnityEngine;
using AssemblyCSharp;
using Proto;
using ICSharpCode.SharpZipLib.Zip;

namespace AssemblyCSharp
{
    public class TestUtil
    {
        public static void task()
        {
            TaskPanel.instance.print();
            TaskControl.getInstance().print();
        }

        public static void debugPanel()
        {
            FpsPanel.getInstance().showWindow();
            (FpsPanel.getInstance().gameObject.AddComponent<UIPanel>() as UIPanel).depth = 200;
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "Task" or any unknown string falls through
        /// every case and does nothing.
        /// </summary>
        public static void debug(string type)
        {
            switch (type)
            {
                case "task":
                    task();
                    break;
                case "debugpanel":
                    debugPanel();
                    break;
                case "debug":
                    testBug();
                    break;
                case "tree":
                    UICreate.create<TestUI>(DataUtils.getTopLeftGo,0,0,0);
                    break;
                case "download":
                    HttpHelper.isPrint= true;
                    break;
            }
        }

        /// <summary>
        /// Logs each loaded GameObject whose local x scale exceeds 1.2, skipping children of an
        /// object named "map", plus its first child's name when it has one; for example, scale
        /// (1.5, 1, 1) under parent "ui" is logged, but the same scale under "map" is not.
        /// </summary>
        private static void testBug()
        {
            UnityEngine.Object[] t = UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
            for (int i = 0; i < t.Length; i++)
            {
                GameObject g = t[i] as GameObject;
                if (g != null)
                {
                    // Only the x component is compared, so (1, 3, 1) is never reported.
                    if (g.transform.localScale.x > 1.2f && g.transform.parent.name != "map")
                    {
                        NGUIDebug.Log(g.name + " scale:" + g.transform.localScale);
                        if (g.transform.childCount > 0)
                        {
                            NGUIDebug.Log("child 0:" + g.transform.GetChild(0).name);
                        }
                    }
                }
            }
        }
    }
}
