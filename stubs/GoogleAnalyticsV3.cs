// A stand-in for the analytics plugin's component: nothing calls it, and it sends nothing.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
}
