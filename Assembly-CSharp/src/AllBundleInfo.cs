using System;
using System.Collections.Generic;

/// <summary>
/// 单个Bundle信息，保存了Bundle基本信息
/// </summary>
[System.Serializable]
public class SingleBundleInfo
{
    // bundle的CRC
    public uint bundleCRC;

    // bundle名字
    public string bundleName = string.Empty;

    // 用来检测bundle是否有变化
    public string bundleHash128 = string.Empty;
}

// 全体资源
[System.Serializable]
public class AllBundleInfo
{
    // 保存所有bundle信息
    public List<SingleBundleInfo> BundleInfoList = new List<SingleBundleInfo>();
}
