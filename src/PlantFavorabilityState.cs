/// <summary>
/// 植物好感度事件，名称即 Resources/Sprites/UI/PlantBehavior 下的文件夹名
/// </summary>
public enum PlantFavorabilityState
{
    Low,  // 低好感度事件（好感度低于30）
    High  // 高好感度事件（好感度高于90）
}
