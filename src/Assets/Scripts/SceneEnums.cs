/// <summary>
/// 天气
/// </summary>
public enum WeatherType
{
    普通,
    下雨,
}

/// <summary>
/// 旋转轴
/// </summary>
public enum RotationDriection
{
    x,
    y,
    z,
}
