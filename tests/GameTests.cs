using System;
using System.IO;
using UnityEngine;
using Xunit;

//脚本保存静态的 Instance：测试不能并行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    [Fact]
    public void LoadDataFindsItemsOfTheFile()
    {
        Engine.Clear();
        var go = new GameObject("数据");
        go.SetActive(false);
        var load = go.AddComponent<LoadData>();
        go.SetActive(true);
        Engine.Frame(1 / 30f);
        var said = new StringWriter();
        Console.SetOut(said);

        Assert.Equal("有害垃圾", load.FindData("废电池").类型);
        Assert.Null(load.FindData("石头"));
        Assert.Contains("没有找到:石头", said.ToString());
    }
}
