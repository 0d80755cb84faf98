/*
 * Shared enums for game state, modes, sounds and other labels, plus a serializable MoveMode
 * holding one AnimationCurve per axis.
 */
using System;
using UnityEngine;





public enum GameType
{
    Await, Begind, GoOn, Playing, pause, Over
}
public enum RubbishType
{
    干垃圾,湿垃圾,有害垃圾,可回收物
}
public enum ExpressionType
{
    对,错
}
public enum ModeType
{
    Mode_01,Mode_02
}
public enum Sound
{
    按键,放下
}

[Serializable]
public struct MoveMode
{
    public AnimationCurve x;
    public AnimationCurve y;
    public AnimationCurve z;
}
