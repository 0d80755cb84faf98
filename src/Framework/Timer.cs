/*
 * A countdown polled from Update: while StartTimer is set, each TimeIsOver call subtracts
 * deltaTime and returns true once NewTime reaches zero, and keeps returning true until
 * RestoreTimer refills it to maxTime. Two calls in one frame count down twice.
 */
using UnityEngine;

public class Timer
{
    /// <summary>
    /// 使用方式，给更新函数附带一个TimeIsOver()函数，达到时间后进行某个行为
    /// </summary>
    public Timer()
    {

    }

    public Timer(float max,bool be=true)
    {
        StartTimer = be;

        maxTime = max;
        RestoreTimer();
    }

    float maxTime;
    public float NewTime;
    public bool StartTimer = true;
    public bool TimeIsOver()
    {
        if (StartTimer)
        {
            NewTime -= Time.deltaTime;
            if (NewTime <= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public void RestoreTimer()
    {
        NewTime = maxTime;
    }
}
