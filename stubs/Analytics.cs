// Stand-in for the analytics service (AnalytiAll.EventManager): each event is logged, none is sent.
using UnityEngine;

namespace AnalytiAll
{
    public static class EventManager
    {
        public static void ButtonClick(string name) => Debug.Log("[analytics] ButtonClick " + name);
    }
}
