/*
 * Runs a level's tutorial dialog by reflection. Start looks for an instance method named
 * "LevelDialog" plus LevelNumber; if there is none, it starts card choosing right away and
 * disables this object. When crazyDave is idle, each left click runs that method and then
 * increments count, so the method's switch picks the line for the current step. Lines go through
 * two helpers that wrap Good text in pink and Bad text in red rich-text tags before crazyDave
 * shows them.
 */
using UnityEngine;

public class DialogLevel : MonoBehaviour
{
	public enum TipType
	{
		Normal,
		Good,
		Bad
	}

	public CrazyDave crazyDave;
	public SpeechBubble peaSpeechBubble;
	public SpeechBubble daveSpeechBubble;
	/// <summary>
	/// Step counter that starts at 1, so the first click shows case 1. After the last case, no case
	/// matches and further clicks do nothing.
	/// </summary>
	private int count = 1;
	public int LevelNumber;
	public SpriteRenderer showSprite;

	private void Start()
	{
		// For example, LevelNumber 202 gives "LevelDialog202". The flags also let private methods
		// match.
		var methodName = "LevelDialog" + LevelNumber;

		var methodInfo = this.GetType().GetMethod(methodName,
			System.Reflection.BindingFlags.Instance |
			System.Reflection.BindingFlags.Public |
			System.Reflection.BindingFlags.NonPublic);

		// With no matching method, this object turns itself off, so Update never runs for that
		// level.
		if (methodInfo == null)
		{
			Debug.Log("method为空");
			GameManagement.instance.StartChooseCard();
			this.gameObject.SetActive(false);
		}

	}
	private void Update()
	{
		// isIdle is cleared before the step runs, so one click moves the dialog forward only one
		// step. The next step waits until isIdle is true again.
		if (crazyDave.isIdle && Input.GetMouseButtonDown(0))
		{
			crazyDave.isIdle = false;
			var methodName = "LevelDialog" + LevelNumber;
			var methodInfo = this.GetType().GetMethod(methodName,
				System.Reflection.BindingFlags.Instance |
				System.Reflection.BindingFlags.Public |
				System.Reflection.BindingFlags.NonPublic);

			if (methodInfo != null)
			{
				methodInfo.Invoke(this, null);
				// count only advances when a dialog method exists, so the step number matches the
				// lines already shown.
				count++;
			}
		}
	}

	public void ShowSprite(int spriteIndex)
	{
		// The sprite is found by index under Resources, so index 3 loads
		// "Sprites/UI/DialogShowSprite/3".
		showSprite.sprite = Resources.Load<Sprite>("Sprites/UI/DialogShowSprite/" + spriteIndex.ToString());
	}
	
	/// <summary>
	/// Normal leaves the text as it is. Good and Bad wrap it in color tags, and crazyDave.talk
	/// receives the result.
	/// </summary>
	private void TalkWithColor(string text, TipType tipType = TipType.Normal)
	{
		string TipTextColor = text;
		switch (tipType)
		{
			case TipType.Good: TipTextColor = "<color=#FF69B4>" + text + "</color>"; break;
			case TipType.Bad: TipTextColor = "<color=#FF0000>" + text + "</color>"; break;
			case TipType.Normal: break;
		}
		crazyDave.talk(TipTextColor);
	}
	/// <summary>
	/// Same coloring as TalkWithColor, but the text goes to crazyDave.smallTalk.
	/// </summary>
	private void SmallTalkWithColor(string text, TipType tipType = TipType.Normal)
	{
		string TipTextColor = text;
		switch (tipType)
		{
			case TipType.Good: TipTextColor = "<color=#FF69B4>" + text + "</color>"; break;
			case TipType.Bad: TipTextColor = "<color=#FF0000>" + text + "</color>"; break;
			case TipType.Normal: break;
		}
		crazyDave.smallTalk(TipTextColor);
	}

	/// <summary>
	/// Ten clicks get through this dialog. Case 1 uses the small bubble, cases 7 to 9 are colored,
	/// and case 10 calls leave.
	/// </summary>
	public void LevelDialog1()
	{
		switch (count)
		{ 
            case 1: SmallTalkWithColor("我是戴夫"); break; //戴夫小语
            case 2: TalkWithColor("在接下来的旅程中，我将给予你手把手的指导"); break;
			case 3: TalkWithColor("在好感度版中，每个植物都拥有独立的好感度"); break;
			case 4: TalkWithColor("好感度会逐渐增长"); break;
			case 5: TalkWithColor("将鼠标悬停在植物上，可以在左下方栏目中查看该植物的好感度及状态"); break;
			case 6: TalkWithColor("在设置界面可以调整游戏的难度，分为难度1-3，默认为难度2"); break;
			case 7: TalkWithColor("当难度为1或3时，好感度将不再对植物状态有影响（不推荐开启）", TipType.Bad); break; //彩色
			case 8: TalkWithColor("当难度1时，植物将固定处于高好感度状态，并且卡片无冷却时间", TipType.Good); break; //彩色
			case 9: TalkWithColor("当难度3时，植物在好感度低于90时处于低好感度状态，高于90时处于普通状态", TipType.Bad); break; //彩色
			case 10: crazyDave.leave(); 
				break;
		}
	}

	/// <summary>
	/// Eleven steps, and only step 11 calls leave.
	/// </summary>
	public void LevelDialog2()
	{
		switch (count)
		{
			case 1: TalkWithColor("你需要满足植物们多种多样的需求，即使他们可能很无理", TipType.Bad); break;
			case 2: TalkWithColor("每隔一段时间，植物会以种为单位随机刷新植物需求"); break;
			case 3: TalkWithColor("植物需求可在左侧中部栏目查看详细信息"); break;
			case 4: TalkWithColor("在指定时间内完成植物需求，可以增加场上所有该类植物的好感度，反之亦然"); break;
			case 5: TalkWithColor("接下来是关于道具的部分"); break;
			case 6: TalkWithColor("游戏左侧靠上位置为道具栏，点击道具栏右侧切换键可以切换当前使用的道具"); break;
			case 7: TalkWithColor("点击铲子，再点击植物，可以铲除指定的植物，但会降低3*3范围内植物5点好感度"); break;
			case 8: TalkWithColor("点击手套，再点击植物，然后点击空的的种植格子，可以将植物移动到此格子上"); break;
			case 9: TalkWithColor("点击肥料，再点击植物，可以提升指定植物的好感度", TipType.Good); break;
			case 10: TalkWithColor("大部分道具都有冷却时间，按键盘上数字键可以快捷使用不同的道具"); break;
			case 11: crazyDave.leave(); break;
		}
	}

	/// <summary>
	/// Six steps. Steps 1, 2 and 5 are shown in red.
	/// </summary>
	public void LevelDialog3()
	{
		switch (count)
		{
			case 1: TalkWithColor("如果植物好感度低于30，将会触发指定事件", TipType.Bad);break;
			case 2: TalkWithColor("这种事件被称为植物低好感度事件", TipType.Bad);break; //彩色
			case 3: TalkWithColor("植物处于低好感度状态时，会在详细信息显示文字中有红色标注"); break;
			case 4: TalkWithColor("植物触发低好感度事件时，头顶会短暂显示低好感度事件图标");break;
			case 5: TalkWithColor("比如，豌豆射手低好感度事件就是发射破碎豌豆子弹",TipType.Bad);break;
			case 6: crazyDave.leave(); break;
		}
	}

	/// <summary>
	/// Five steps, with the first and fourth shown in pink.
	/// </summary>
	public void LevelDialog4()
	{
		switch (count)
		{
			case 1: TalkWithColor("如果植物好感度高于90，将会触发高好感度事件", TipType.Good); break;
			case 2: TalkWithColor("植物处于高好感度状态时，会在详细信息显示文字中有粉标注"); break;
			case 3: TalkWithColor("植物触发高好感度事件时，头顶会短暂显示高好感度事件图标"); break;
			case 4: TalkWithColor("比如，向日葵高好感度事件会给场上随机一个卡片打五折，可以叠加",TipType.Good);break;
			case 5: crazyDave.leave(); break;
		}
	}
	
	/// <summary>
	/// Five steps. Steps 2 to 4 are shown in red, and step 5 calls leave.
	/// </summary>
	public void LevelDialog101()
	{
		switch (count)
		{
			case 1: TalkWithColor("狱卒僵尸很喜欢玉足");break;
			case 2: TalkWithColor("每当他进行啃咬时，都会释放一个他喜欢的玉足",TipType.Bad);break;
			case 3: TalkWithColor("玉足不具有伤害，但无限穿透，并且会大幅降低植物好感度",TipType.Bad);break;
			case 4: TalkWithColor("可以试试对坚果使用化肥哦",TipType.Bad);break;
            case 5: crazyDave.leave(); break;
		}
	}
	
	/// <summary>
	/// Six steps of uncolored text, followed by leave.
	/// </summary>
	public void LevelDialog201()
	{
		switch (count)
		{
			case 1: TalkWithColor("仇笙玉是来自于植物娘版的联动植物");break;
			case 2: TalkWithColor("仇笙玉的子弹可以给敌方附加【沦陷】值");break;
			case 3: TalkWithColor("敌方拥有沦陷值时持续处于定身状态，每秒损失1点【沦陷】值，【沦陷】值归零后解除。");break;
			case 4: TalkWithColor("初始固定投掷玉米子弹，高好感度后固定投掷黄油子弹。");break;
			case 5: TalkWithColor("玉米子弹可附加2点沦陷值，黄油子弹可附加5点沦陷值。");break;
			case 6: crazyDave.leave(); break;
        }
    }

	/// <summary>
	/// Step 1 uses the small red bubble, the later lines use the normal bubble, and step 6 calls
	/// leave.
	/// </summary>
	public void LevelDialog202()
	{
		switch (count)
		{
			case 1: SmallTalkWithColor("你好！我是头牛！", TipType.Bad);break;
			case 2: TalkWithColor("哈哈，逗你玩的，喜欢吗？");break;
			case 3: TalkWithColor("欢迎来到好感度版与新指导版联动关卡：攻略头牛");break;
			case 4: TalkWithColor("在本关卡内，在左侧“特邀嘉宾”处可以邀请头牛作为场上嘉宾并与其互动。");break;
			case 5: TalkWithColor("通关本关卡后，可以在任意其他关卡邀请头牛。");break;
			case 6: crazyDave.leave(); break;
        }
    }
}
