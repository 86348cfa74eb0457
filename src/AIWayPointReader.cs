/*
 * Reads waypoint text files from Resources/AIWayPoints. The first line holds the point count; each
 * later line holds comma-separated x, y and z values, with an optional fourth field for the
 * maximum speed. Every public getter calls getWayPointsCount, which reloads the file into the
 * static originData before parsing, so the getters do not depend on each other's call order.
 * releaseOriginData drops the cached text.
 */
using System.Globalization;
using UnityEngine;

public class AIWayPointReader : MonoBehaviour
{

    static Vector3[] wayPoints;
    static string originData = null;

    public static float[] getMaxSpeed(string fileName)
    {
        int pointCount = getWayPointsCount(fileName);
        float[] mSpeeds = new float[pointCount];
        char[] tempSpliter = new char[] { '\n' };
        string[] lines = originData.Split(tempSpliter);
        // The file must have at least count + 1 lines; a short file throws when the loop reads
        // past the end.
        for (int i = 0; i < pointCount; i++)
        {
            tempSpliter = new char[] { ',' };
            string[] speeds = lines[i + 1].Split(tempSpliter);
            // A line with fewer than four fields keeps its default maximum speed of 0.
            if (speeds.Length >= 4)
            {
                mSpeeds[i] = float.Parse(speeds[3], CultureInfo.InvariantCulture);
            }
        }

        GameFuncShow.Instance.FuncShowLogic();
        return mSpeeds;
    }

    static void getOriginData(string fileName)
    {
        TextAsset td = Resources.Load("AIWayPoints/" + fileName) as TextAsset;
        originData = td.text;
        Resources.UnloadAsset(td);
    }

    public static float getRoadLength(string fileName)
    {
        wayPoints = getWayPoints(fileName);
        float roadLength = 0;
        // The track is treated as a closed loop: the last point links back to the first. Three
        // points A, B and C sum AB + BC + CA.
        for (int i = 0; i < wayPoints.Length; i++)
        {
            int nexPointIndex = i + 1;
            if (nexPointIndex >= wayPoints.Length)
            {
                nexPointIndex = 0;
            }

            roadLength += Vector3.Distance(wayPoints[i], wayPoints[nexPointIndex]);
        }

        GameFuncShow.Instance.FuncShowLogic();
        return roadLength;
    }

    public static Vector3[] getWayPoints(string fileName)
    {

        int pointCount = getWayPointsCount(fileName);

        wayPoints = new Vector3[pointCount];

        char[] tempSpliter = new char[] { '\n' };
        string[] lines = originData.Split(tempSpliter);
        for (int i = 0; i < pointCount; i++)
        {
            tempSpliter = new char[] { ',' };
            // The line is split again for each field; the file's decimal point is read in any culture.
            string CompentX = lines[i + 1].Split(tempSpliter)[0];
            tempSpliter = new char[] { ',' };
            string CompentY = lines[i + 1].Split(tempSpliter)[1];
            tempSpliter = new char[] { ',' };
            string CompentZ = lines[i + 1].Split(tempSpliter)[2];
            wayPoints[i] = new Vector3(float.Parse(CompentX, CultureInfo.InvariantCulture), float.Parse(CompentY, CultureInfo.InvariantCulture), float.Parse(CompentZ, CultureInfo.InvariantCulture));
        }
        GameFuncShow.Instance.GameShowUpdate();
        return wayPoints;
    }

    public static int getWayPointsCount(string fileName)
    {
        getOriginData(fileName);
        char[] tempSpliter = new char[] { '\n' };
        return int.Parse(originData.Split(tempSpliter)[0]);
    }

    public static void releaseOriginData()
    {
        originData = null;
    }


}
