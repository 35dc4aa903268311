/*
 * Builds one level's objects in code and wires them together as the level's scene would. It
 * creates a main camera and a hidden card-choosing panel that GameManagement shows. It adds a card
 * manager with three cards, the favorability manager and a pool whose one prefab is the plant
 * icon. It also adds the audio manager, Dave and two hidden speech bubbles driven by DialogLevel,
 * the fertilizer with its button and cooldown, and a label. Awake runs as each component is added
 * to an active object, but Start and Update wait until the host runs frames.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level's objects, built and wired as the level's scene holds them.
/// </summary>
public class Level
{
    public Camera camera;
    public GameObject chooseCardPanel;
    public CardManager cardManager;
    public GameObject plantBehaviorDisplayPrefab;
    public AudioSource audioSource;
    public CrazyDave crazyDave;
    public DialogLevel dialogLevel;
    public GameObject fertilizerUI;
    public Fertilizer fertilizer;
    public Button fertilizerButton;
    public TMPTextJitterAndBounce label;

    /// <summary>
    /// levelNumber reaches only DialogLevel; nothing else built here depends on it.
    /// </summary>
    public static Level Build(int levelNumber)
    {
        Level level = new Level();
        level.camera = new GameObject("Main Camera").AddComponent<Camera>();
        // At z = -10, Camera.ScreenToWorldPoint maps the screen centre (960, 540, 0) to the world
        // point (0, 0, -10).
        level.camera.transform.position = new Vector3(0, 0, -10);

        level.chooseCardPanel = new GameObject("ChooseCardPanel");
        // The panel is hidden before GameManagement gets it, so it appears only once
        // StartChooseCard runs.
        level.chooseCardPanel.SetActive(false);
        // Adding GameManagement to an active object runs its Awake here, which sets
        // GameManagement.instance before CrazyDave.leave can need it.
        new GameObject("GameManagement").AddComponent<GameManagement>().chooseCardPanel = level.chooseCardPanel;

        level.cardManager = new GameObject("CardManager").AddComponent<CardManager>();
        // The list must exist before AddNormalCard, and the tests read the cards back in the order
        // they were added.
        level.cardManager.cards = new List<Card>();
        foreach (Card.CardType cardType in new[] { Card.CardType.Normal, Card.CardType.Normal, Card.CardType.Always })
        {
            Card card = new GameObject("Card").AddComponent<Card>();
            card.cardType = cardType;
            card.cost = 100;
            level.cardManager.AddNormalCard(card);
        }

        new GameObject("FavorabilityManager").AddComponent<FavorabilityManager>();
        // The prefab is an asset, not a scene object: it stays inactive.
        level.plantBehaviorDisplayPrefab = new GameObject("PlantBehaviorDisplay");
        level.plantBehaviorDisplayPrefab.SetActive(false);
        level.plantBehaviorDisplayPrefab.AddComponent<PlantBehaviorDisplay>();
        DynamicObjectPoolManager pool = new GameObject("DynamicObjectPoolManager").AddComponent<DynamicObjectPoolManager>();
        // Prefabs are indexed by PoolType, so the icon prefab must stay at index 0.
        pool.prefabs = new[] { level.plantBehaviorDisplayPrefab };

        // RequireComponent adds the AudioSource ahead of AudioManager, so GetComponent finds it.
        level.audioSource = new GameObject("AudioManager").AddComponent<AudioManager>().GetComponent<AudioSource>();

        SpeechBubble daveSpeechBubble = new GameObject("DaveSpeechBubble").AddComponent<SpeechBubble>();
        daveSpeechBubble.Hide();
        SpeechBubble peaSpeechBubble = new GameObject("PeaSpeechBubble").AddComponent<SpeechBubble>();
        peaSpeechBubble.Hide();
        level.crazyDave = new GameObject("CrazyDave").AddComponent<CrazyDave>();
        level.crazyDave.speechBubble = daveSpeechBubble;
        // Any Awake of DialogLevel runs inside AddComponent, before the fields below are set;
        // Start runs only at the first frame.
        level.dialogLevel = new GameObject("DialogLevel").AddComponent<DialogLevel>();
        level.dialogLevel.crazyDave = level.crazyDave;
        level.dialogLevel.daveSpeechBubble = daveSpeechBubble;
        level.dialogLevel.peaSpeechBubble = peaSpeechBubble;
        // The tests show level 1 opening with nine lines and level 5 going straight to card
        // choosing.
        level.dialogLevel.LevelNumber = levelNumber;
        level.dialogLevel.showSprite = new GameObject("ShowSprite").AddComponent<SpriteRenderer>();

        level.fertilizerUI = new GameObject("FertilizerUI");
        GameObject fertilizerObject = new GameObject("Fertilizer");
        level.fertilizer = fertilizerObject.AddComponent<Fertilizer>();
        level.fertilizer.fertilizerUI = level.fertilizerUI;
        level.fertilizer.fertilizer = fertilizerObject;
        level.fertilizerButton = new GameObject("FertilizerButton").AddComponent<Button>();
        // Both a button click and the example's fertilizer command reach clickFertilizer through
        // this listener.
        level.fertilizerButton.onClick.AddListener(level.fertilizer.clickFertilizer);
        // The cooldown sits on the button's object, not on the fertilizer's.
        level.fertilizer.fertilizerCountDown = level.fertilizerButton.gameObject.AddComponent<Countdown>();

        level.label = new GameObject("Label").AddComponent<TMPTextJitterAndBounce>();
        level.label.GetComponent<TextMeshPro>().text = "好感度";
        return level;
    }
}
