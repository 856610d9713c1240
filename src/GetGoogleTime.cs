/*
 * Reads the time cached in EZ_Time.myDateTime at start and prints it as a date string and as a
 * date-time string, each ending in Z and without zero padding.
 */
using System;
using UnityEngine;

public class GetGoogleTime : MonoBehaviour {

    DateTime theTime;
    string strDate;

    // Use this for initialization


    public void Start () {
        theTime = EZ_Time.myDateTime;

        string strDate = (theTime.Year + "-" + theTime.Month + "-" + theTime.Day);
        string strTime = (strDate + "T" + theTime.Hour + ":" + theTime.Minute + ":" + theTime.Second);
        strDate += "Z";
        strTime += "Z";
        print("------------DATE" + strDate +  "---Time" + strTime);
    }
}
