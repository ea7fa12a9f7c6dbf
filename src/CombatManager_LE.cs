/*
 * Keeps two parallel registries, one for the player side and one for the enemy side, of up to
 * fifty combat units each, with target selection between them. A unit first claims an ID through
 * UnregisteredID_*, which marks its slot in use. It then fills that slot's live, plane and
 * transform entries through the public arrays. The Find* methods store a chosen opponent ID per
 * unit, and the Get*TargetTransform methods turn that stored ID back into a live Transform or
 * null.
 */
using UnityEngine;

public class CombatManager_LE : MonoBehaviour
{
    Vector3 lastEnemyPosition;

    /// <summary>
    /// Every array has 51 entries so that IDs 1 to 50 index them directly; slot 0 is never handed
    /// out and stands for "no unit".
    /// </summary>
    public bool[] unitOn_Player = new bool[51];
    public bool[] isLive_Player = new bool[51];
    public bool[] isPlane_Player = new bool[51];
    public Transform[] transform_Player = new Transform[51];
    public int[] myAirTargetID_Player = new int[51];
    public int[] myLandTargetID_Player = new int[51];
    public bool[] haveOwnTarget_Player = new bool[51];


    public bool[] unitOn_Enemy = new bool[51];
    public bool[] isLive_Enemy = new bool[51];
    public bool[] isPlane_Enemy = new bool[51];
    public Transform[] transform_Enemy = new Transform[51];
    public int[] myAirTargetID_Enemy = new int[51];
    public int[] myLandTargetID_Enemy = new int[51];
    public bool[] haveOwnTarget_Enemy = new bool[51];


    /// <summary>
    /// Claims the lowest free slot and returns its ID, or 0 when all fifty are taken; nothing in
    /// this class releases a slot again.
    /// </summary>
    public int UnregisteredID_Player()
    {
        for (int i = 1; i <= 50; i++)
        {
            if (!unitOn_Player[i])
            {
                unitOn_Player[i] = true;
                return i;

            }
        }
        return 0;
    }

    public int UnregisteredID_Enemy()
    {
        for (int i = 1; i <= 50; i++)
        {
            if (!unitOn_Enemy[i])
            {
                unitOn_Enemy[i] = true;
                return i;

            }
        }
        return 0;
    }


    //내 공중표적 정함 : 아군기 전용
    public void FindMyAirTarget_Player(int id)
    {

        // Five random-start passes spread picks across targets: each pass starts at a random ID in
        // 1..50 and scans upward only, so a start of 40 misses a lone live plane at ID 10. The
        // full scan below then catches it.
        for (int j = 1; j <= 5; j++)
        {
            for (int i = Random.Range(1, unitOn_Enemy.Length); i < unitOn_Enemy.Length; i++)
            {
                if (isLive_Enemy[i] && isPlane_Enemy[i])
                {
                    myAirTargetID_Player[id] = i;
                    haveOwnTarget_Player[id] = true;
                    return;
                }
            }
        }
        // If no live plane exists, the stored target and flag are left as they were.
        for (int i = 1; i < unitOn_Enemy.Length; i++)
        {
            if (isLive_Enemy[i] && isPlane_Enemy[i])
            {
                myAirTargetID_Player[id] = i;
                haveOwnTarget_Player[id] = true;
                return;
            }
        }
    }

    //적기의 공중공격대상 정함: 적기 전용
    public void FindMyAirTarget_Enemy(int id)
    {
        // Same random-then-full search as the player version, here over player planes.
        for (int j = 1; j <= 5; j++)
        {
            for (int i = Random.Range(1, unitOn_Enemy.Length); i < unitOn_Player.Length; i++)
            {
                if (isLive_Player[i] && isPlane_Player[i])
                {
                    myAirTargetID_Enemy[id] = i;
                    haveOwnTarget_Enemy[id] = true;
                    return;
                }
            }
        }

        for (int i = 1; i < unitOn_Player.Length; i++)
        {
            if (isLive_Player[i] && isPlane_Player[i])
            {
                myAirTargetID_Enemy[id] = i;
                haveOwnTarget_Enemy[id] = true;
                return;
            }
        }
    }



    //내 타겐의 transform을 넘김 : 아군기 전용
    public Transform GetMyAirTargetTransform_Player(int myId)
    {
        // Yields null when the stored target is dead or has no transform; an ID never set stays 0,
        // which reads slot 0.
        Transform myTarget = null;
        if (isLive_Enemy[myAirTargetID_Player[myId]] && transform_Enemy[myAirTargetID_Player[myId]] != null)
        {
            myTarget = transform_Enemy[myAirTargetID_Player[myId]];
        }
        return myTarget;
    }

    public Transform GetMyAirTargetTransform_Enemy(int myId)
    {
        Transform myTarget = null;
        if (isLive_Player[myAirTargetID_Enemy[myId]] && transform_Player[myAirTargetID_Enemy[myId]] != null)
        {
            myTarget = transform_Player[myAirTargetID_Enemy[myId]];
        }
        return myTarget;
    }

    /// <summary>
    /// Any registered live enemy qualifies, plane or not, with twelve random-start passes instead
    /// of five.
    /// </summary>
    public Vector3 Get_EnemyAircraftTransform()
    {

        for (int j = 1; j <= 12; j++)
        {
            for (int i = Random.Range(1, unitOn_Enemy.Length); i < unitOn_Enemy.Length; i++)
            {
                if (unitOn_Enemy[i] && isLive_Enemy[i])
                {
                    lastEnemyPosition = transform_Enemy[i].position;
                    return lastEnemyPosition;
                }
            }
        }

        // When no enemy is found, the last known position is returned, which is Vector3.zero
        // before any success.
        return lastEnemyPosition;
    }





    //내 지상표적 정함 : 아군기 전용
    public void FindMyLandTarget_Player(int id)
    {
        // Round-robin over ground units. The scan starts just past the current target, so with
        // current 7 and live ground units at 3 and 12 it picks 12. The next call finds nothing
        // past 12 and wraps to 3.
        for (int i = myLandTargetID_Player[id] + 1; i < unitOn_Enemy.Length; i++)
        {
            if (isLive_Enemy[i] && !isPlane_Enemy[i])
            {
                myLandTargetID_Player[id] = i;
                haveOwnTarget_Player[id] = true;
                return;
            }
        }

        // The wrap-around can pick the current target again when it is the only live ground unit
        // left.
        for (int i = 1; i < unitOn_Enemy.Length; i++)
        {
            if (isLive_Enemy[i] && !isPlane_Enemy[i])
            {
                myLandTargetID_Player[id] = i;
                haveOwnTarget_Player[id] = true;
                return;
            }
        }
    }

    //적기의 지상공격대상 정함: 적기 전용
    public void FindMyLandTarget_Enemy(int id)
    {
        // Mirrors the player version, cycling through player ground units.
        for (int i = myLandTargetID_Enemy[id] + 1; i < unitOn_Player.Length; i++)
        {
            if (isLive_Player[i] && !isPlane_Player[i])
            {
                myLandTargetID_Enemy[id] = i;
                haveOwnTarget_Enemy[id] = true;
                return;
            }
        }

        for (int i = 1; i < unitOn_Player.Length; i++)
        {
            if (isLive_Player[i] && !isPlane_Player[i])
            {
                myLandTargetID_Enemy[id] = i;
                haveOwnTarget_Enemy[id] = true;
                return;
            }
        }
    }


    //내 타겐의 transform을 넘김 : 아군기 전용
    public Transform GetMyLandTargetTransform_Player(int myId)
    {
        Transform myTarget = null;
        if (isLive_Enemy[myLandTargetID_Player[myId]] && transform_Enemy[myLandTargetID_Player[myId]] != null)
        {
            myTarget = transform_Enemy[myLandTargetID_Player[myId]];
        }
        return myTarget;
    }

    /// <summary>
    /// Returns the stored ground target's transform only while it is alive and assigned, otherwise
    /// null.
    /// </summary>
    public Transform GetMyLandTargetTransform_Enemy(int myId)
    {
        Transform myTarget = null;
        if (isLive_Player[myLandTargetID_Enemy[myId]] && transform_Player[myLandTargetID_Enemy[myId]] != null)
        {
            myTarget = transform_Player[myLandTargetID_Enemy[myId]];
        }
        return myTarget;
    }

}
