/*
 * Holds the shared state for both sides in parallel arrays of 31 entries indexed by slot.
 * Registration hands out slots 1 to 30, and index 0 is returned only when those are full. Aircraft
 * claim a slot in Awake and write liveness and a transform into it. They then call a Find method
 * to store an opponent index and a Get method to turn that index into a Transform. Air targets are
 * live opponents flagged as planes and land targets are live ones not flagged; both searches set
 * the same haveOwnTarget flag.
 */
using UnityEngine;

//戦闘状態を管理する
public class CombatManager : MonoBehaviour
{
    //自機Player・敵機Enemyをそれぞれ管理している
    //id番号ごとに生存・死亡やキャラの編成数および管理 プレイヤー配列、エネミー配列の2つ
    //交戦状態管理 定期的に更新 エネミーの中から選択 PtoEは敵機を狙い、EtoPは味方機を攻撃する
    //陸上目標への攻撃も定期的に更新
    //例えばエネミー4が洋上要塞を目標に定めた場合「isPlane_Enemy」はfalseとなる


    //ID
    public bool[] unitOn_Player = new bool[31];
    /// <summary>
    /// Set true on registration and false on death; searches and getters only accept entries where
    /// this is true.
    /// </summary>
    public bool[] isLive_Player = new bool[31];
    public bool[] isPlane_Player = new bool[31];
    //id番号によるトランスフォーム管理
    public Transform[] transform_Player = new Transform[31];
    //自機の交戦対象と陸上目標(空の敵機と、敵の飛行機以外の陸・海・空からの攻撃目標)
    public int[] myAirTargetID_Player = new int[31];
    /// <summary>
    /// Index of the last chosen land target; the land search resumes just after it.
    /// </summary>
    public int[] myLandTargetID_Player = new int[31];
    /// <summary>
    /// Shared by the air and land searches; Aircraft clears it when its air target dies.
    /// </summary>
    public bool[] haveOwnTarget_Player = new bool[31];

    //ID
    public bool[] unitOn_Enemy = new bool[31];
    public bool[] isLive_Enemy = new bool[31];
    public bool[] isPlane_Enemy = new bool[31];
    //id番号によるトランスフォーム管理
    public Transform[] transform_Enemy = new Transform[31];
    //敵機の交戦対象と陸上目標
    public int[] myAirTargetID_Enemy = new int[31];
    public int[] myLandTargetID_Enemy = new int[31];
    public bool[] haveOwnTarget_Enemy = new bool[31];

    /// <summary>
    /// Linear scan from 1 for the first free slot, marking it used before returning it; returns 0
    /// when all 30 are taken, so any later planes share slot 0.
    /// </summary>
    public int UnregisteredID_Player()
    {
        for (int i = 1; i <= 30; i++)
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
        for (int i = 1; i <= 30; i++)
        {
            if (!unitOn_Enemy[i])
            {
                unitOn_Enemy[i] = true;
                return i;
            }
        }
        return 0;
    }

    //=========================================
    //交戦相手
    public void FindMyAirTarget_Player(int id)
    {
        // Starts at a random index from 1 to 30 (integer Random.Range excludes the max), then
        // rescans from 1 if nothing is found above it. With no live enemy plane the flag stays
        // false and the caller searches again next frame.
        for (int i = Random.Range(1, unitOn_Enemy.Length); i < unitOn_Enemy.Length; i++)
        {
            if (isLive_Enemy[i] && isPlane_Enemy[i])//敵機から探す
            {
                myAirTargetID_Player[id] = i;
                haveOwnTarget_Player[id] = true;
                return;
            }
        }
        for (int i = 1; i < unitOn_Enemy.Length; i++)
        {
            if (isLive_Enemy[i] && isPlane_Enemy[i])//敵機から探す
            {
                myAirTargetID_Player[id] = i;
                haveOwnTarget_Player[id] = true;
                return;
            }
        }
    }
    public void FindMyAirTarget_Enemy(int id)
    {
        // Same two-pass random-start search, over player planes.
        for (int i = Random.Range(1, unitOn_Enemy.Length); i < unitOn_Player.Length; i++)
        {
            if (isLive_Player[i] && isPlane_Player[i])//プレイヤー機から探す
            {
                myAirTargetID_Enemy[id] = i;
                haveOwnTarget_Enemy[id] = true;
                return;
            }
        }
        for (int i = 1; i < unitOn_Player.Length; i++)
        {
            if (isLive_Player[i] && isPlane_Player[i])//プレイヤー機から探す
            {
                myAirTargetID_Enemy[id] = i;
                haveOwnTarget_Enemy[id] = true;
                return;
            }
        }
    }

    public Transform GetMyAirTargetTransform_Player(int myId)
    {
        //結果が上手く指定されなかった場合はnullを返す
        Transform result = null;

        //データの整合性を確認してから結果を変数に代入
        if (isLive_Enemy[myAirTargetID_Player[myId]] && transform_Enemy[myAirTargetID_Player[myId]] != null)
        {
            result = transform_Enemy[myAirTargetID_Player[myId]];
        }
        return result;
    }
    public Transform GetMyAirTargetTransform_Enemy(int myId)
    {
        //結果が上手く指定されなかった場合はnullを返す
        Transform result = null;

        //データの整合性を確認してから結果を変数に代入
        if (isLive_Player[myAirTargetID_Enemy[myId]] && transform_Player[myAirTargetID_Enemy[myId]] != null)
        {
            result = transform_Player[myAirTargetID_Enemy[myId]];
        }
        return result;
    }

    //===============================================
    //陸上目標
    public void FindMyLandTarget_Player(int id)
    {
        // Resumes after the previous land target and wraps to 1. E.g. with live land units at 3
        // and 7 and previous 3, it picks 7; on the next call, 8..30 finds none, so it wraps and
        // picks 3.
        for (int i = myLandTargetID_Player[id] + 1; i < unitOn_Enemy.Length; i++)
        {
            if (isLive_Enemy[i] && !isPlane_Enemy[i])
            {
                myLandTargetID_Player[id] = i;
                haveOwnTarget_Player[id] = true;
                return;
            }
        }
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
    public void FindMyLandTarget_Enemy(int id)
    {
        // Same round-robin search over player land units.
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

    public Transform GetMyLandTargetTransform_Player(int myId)
    {
        //結果が上手く指定されなかった場合はnullを返す
        Transform result = null;

        //データの整合性を確認してから結果を変数に代入
        if (isLive_Enemy[myLandTargetID_Player[myId]] && transform_Enemy[myLandTargetID_Player[myId]] != null)
        {
            result = transform_Enemy[myLandTargetID_Player[myId]];
        }
        return result;
    }
    public Transform GetMyLandTargetTransform_Enemy(int myId)
    {
        //結果が上手く指定されなかった場合はnullを返す
        Transform result = null;

        //データの整合性を確認してから結果を変数に代入
        if (isLive_Player[myLandTargetID_Enemy[myId]] && transform_Player[myLandTargetID_Enemy[myId]] != null)
        {
            result = transform_Player[myLandTargetID_Enemy[myId]];
        }
        return result;
    }

}
