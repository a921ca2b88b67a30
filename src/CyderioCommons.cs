/*
 * Holds the key and user id that the samples pass to each plugin constructor.
 */
using UnityEngine;
public static class CyderioCommons {
    public static string PUB_KEY = "YOUR_PUB_KEY";
    public static string USER_ID = "sample_user";
}
