/*
 * Makes a random mission whose prize grows with both distance and car index.
 */
using UnityEngine;

public class Missions
{
    public Mission GenerateMission(int carId)
    {
        int distance = Random.Range(5, 21) * 100;

        Mission mission = new Mission();
        mission.Distance = distance;
        // Random.Range with ints excludes its upper bound, so distance runs from 500 to 2000 in
        // steps of 100. For example, 1300 m with car 2 pays 1300*3/2 = 1950.
        mission.Prize = distance * (carId + 1) / 2;
        mission.Text = "Deliver the cargo " + distance + " m";
        mission.SpriteName = "mission" + Random.Range(1, 4);
        return mission;
    }
}
