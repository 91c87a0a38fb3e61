/*
 * Runs a four-round choice game: each round puts two materials on the left and right buttons, and
 * a click adds or subtracts 0.125 from a score that starts at 0.5, animates the slider toward it,
 * plays a sound and a particle effect and fades in a picture of the chosen material. Setting Level
 * refreshes the button icons, and moving it past four ends the game instead: the score is
 * registered as a whole percent and, 1.5 seconds later, a phone call chosen by the number of
 * correct answers starts. Init must run before Show or any click, since it builds the lookup
 * tables and finds every UI element; Reset restores the starting state for another try.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Braravex.SN.ProgressTracking;
using Braravex.SN.PhonecallSystem;
using Braravex.SN.Stations.Minigames;
using Braravex.Engine.Core;
using Braravex.Unity.Engine.Localization;
using Braravex.Unity.Engine.Audio;
using Braravex.Extensions;
using DialogueSystem;

/// <summary>
/// Init looks up its children by name: SldThermometer, BtnTryAgain, BtnLeft and BtnRight (each with
/// an ImgIcon child), the eight show_ pictures and a Canvas.
/// </summary>
public class BeehouseUITest : MinigameDetailObject
{
    /// <summary>
    /// Folder under a Resources directory from which GetSprite loads the item icons, so a name like
    /// Item_Glas resolves inside it.
    /// </summary>
    const string BASE_PATH = "Images/Sprites/BeehouseMinigame/";
	
	const int LEVEL_COUNT = 4;
    const float POINTS_MAX = 1f;
    const float POINTS_MIN = 0f;
    const float POINTS_START = 0.5f;
    /// <summary>
    /// Four rounds of one step each keep the score inside the slider range: 0.5 plus four correct
    /// steps is 1.0, and 0.5 minus four wrong steps is 0.0.
    /// </summary>
    const float POINTS_STEP = 0.125f;

    /// <summary>
    /// Fade-in and slider animation lengths in seconds, one per material; wrong picks pass 1 to the
    /// slider animation directly rather than a constant.
    /// </summary>
    const float DURATION_BAMBOO = 1f;
    const float DURATION_WOOD = 1f;
    const float DURATION_DEADWOOD = 1f;
    const float DURATION_STONES = 1f;
    const float DURATION_GLAS = 1f;
    const float DURATION_PAPER = 1f;
    const float DURATION_FIRCONE = 1f;
    const float DURATION_MILK = 1f;

    enum ItemType
    {
        BAMBOO,
        GLAS,
        STONES,
        PAPER,
        DEADWOOD,
        FIRCONE,
        WOOD_CUBE,
        MILK
    }

    /// <summary>
    /// A material and whether it suits the house; as a struct it is compared by its field values,
    /// which lets it serve as the key of the icon table.
    /// </summary>
    struct BeeHouseMaterial
    {
        public ItemType typeId;
        public bool isProperMaterial { get; private set;}

        public BeeHouseMaterial(ItemType materialId, bool isProperMaterial)
        {
            this.isProperMaterial = isProperMaterial;
            this.typeId = materialId;
        }
    }

    /// <summary>
    /// Each of the eight materials appears once, and the GOOD or BAD suffix matches the
    /// isProperMaterial flag passed in.
    /// </summary>
    BeeHouseMaterial BAMBOOGOOD = new BeeHouseMaterial(ItemType.BAMBOO, true);
    BeeHouseMaterial GLASBAD = new BeeHouseMaterial(ItemType.GLAS, false);
    BeeHouseMaterial STONESGOOD = new BeeHouseMaterial(ItemType.STONES, true);
    BeeHouseMaterial PAPERBAD = new BeeHouseMaterial(ItemType.PAPER, false);
    BeeHouseMaterial DEADWOODGOOD = new BeeHouseMaterial(ItemType.DEADWOOD, true);
    BeeHouseMaterial FIRCONEBAD = new BeeHouseMaterial(ItemType.FIRCONE, false);
    BeeHouseMaterial WOOD_CUBEGOOD = new BeeHouseMaterial(ItemType.WOOD_CUBE, true);
    BeeHouseMaterial MILKBAD = new BeeHouseMaterial(ItemType.MILK, false);  

    /// <summary>
    /// Assigning Level is what advances the game: the setter always calls UpdateUIOnLevelChange,
    /// which either shows the next pair or, above LEVEL_COUNT, completes the game.
    /// </summary>
    private int Level
    {
        get { return currentLevel; }
        set { currentLevel = value; UpdateUIOnLevelChange(); }
    }
    private int currentLevel;
    /// <summary>
    /// Counts correct picks, from 0 to 4, and later selects the closing phone call from
    /// phonecallMap.
    /// </summary>
    private int correctAnswerCount;
    /// <summary>
    /// The score itself; the slider only trails it through animation.
    /// </summary>
    private float currentPoints;
    /// <summary>
    /// Set on completion so that a running result animation leaves the choice buttons hidden.
    /// </summary>
    private bool isCompleted;
    /// <summary>
    /// Limits the intro call to the first Show; Reset does not clear it.
    /// </summary>
    private bool hasShownDialogue;

    private Queue<MessagePart> textQueue;
    private Dictionary<BeeHouseMaterial, Sprite> itemTypeIcons;
    /// <summary>
    /// Round number, 1 to 4, to the pair shown on the left and right buttons.
    /// </summary>
    private Dictionary<int, ItemTypePair> levels;
    /// <summary>
    /// Correct-answer count to the closing call.
    /// </summary>
    private Dictionary<int, Phonecall> phonecallMap;

    private Slider slider;
    /// <summary>
    /// The running slider animation, which Reset stops so that it cannot overwrite the reset value.
    /// </summary>
    private Coroutine sliderAnimation;
    private Button btnTryAgain;
    private Button btnLeft;
    private Button btnRight;
    /// <summary>
    /// Effects assigned in the inspector, one per material, played when that material is chosen.
    /// </summary>
    public ParticleSystem beeGoodEffect_Bamboo;
    public ParticleSystem beeGoodEffect_Stone;
    public ParticleSystem beeGoodEffect_DeadWood;
    public ParticleSystem beeGoodEffect_WoodCube;

    public ParticleSystem beeBadEffect_Glas;
    public ParticleSystem beeBadEffect_Paper;
    public ParticleSystem beeBadEffect_Fircone;
    public ParticleSystem beeBadEffect_Milk;
    public ParticleSystem beeAround;

    /// <summary>
    /// The eight revealed material pictures, gathered only so Reset can hide them all.
    /// </summary>
    private Image[] show_images;
    private Image imgRightButtonImage;
    private Image imgLeftButtonImage;
    private Image show_bamboo;
    private Image show_wood;
    private Image show_deadWood;
    private Image show_stones;
    private Image show_glas;
    private Image show_paper;
    private Image show_fircone;
    private Image show_milk;
    private Image eraser;

    private SoundClip sndClickGood;
    private SoundClip sndClickBad;
    private Phonecall phonecallStart;

    #region MinigameDetailObject implementation

    /// <summary>
    /// Builds the tables, finds the UI by child name and wires the buttons, then sets Level to 1 to
    /// show the first pair, and only at the end hands over to the base Init.
    /// </summary>
    public override void Init(Minigame minigame)
    {
        this.itemTypeIcons = new Dictionary<BeeHouseMaterial, Sprite>()
        {
            { this.BAMBOOGOOD, GetSprite("Item_BambooSticks") },
            { this.GLASBAD,    GetSprite("Item_Glas") },
            { this.STONESGOOD,   GetSprite("Item_Stones") },
            { this.PAPERBAD,    GetSprite("Item_Paper") },
            { this.DEADWOODGOOD,   GetSprite("Item_DeadWood") },
                        { this.FIRCONEBAD,    GetSprite("Item_FirCone") },
            { this.WOOD_CUBEGOOD,   GetSprite("Item_WoodCube") },
                        { this.MILKBAD,    GetSprite("Item_Milk") }
        };
		
        // Both tables must exist before Level is first assigned, because the setter reads levels
        // and itemTypeIcons. The good material sits on the left in rounds 1 and 4 and on the right
        // in rounds 2 and 3.
        this.levels = new Dictionary<int, ItemTypePair>
        {	
			{1,new ItemTypePair(this.BAMBOOGOOD, this.GLASBAD)},
            { 2, new ItemTypePair(this.PAPERBAD, this.STONESGOOD) },
            { 3, new ItemTypePair(this.FIRCONEBAD, this.DEADWOODGOOD) },
            { 4, new ItemTypePair(this.WOOD_CUBEGOOD, this.MILKBAD) },
        };

        // The slider spans 0 to 1 and starts at 0.5, matching the score constants.
        slider = base.transform.FindComponent<Slider>("SldThermometer");
		slider.minValue = POINTS_MIN;
		slider.maxValue = POINTS_MAX;
		slider.value = POINTS_START;
        
		this.show_bamboo = base.transform.FindComponent<Image>("show_bamboo");
		this.show_wood = base.transform.FindComponent<Image>("show_wood");
		this.show_deadWood = base.transform.FindComponent<Image>("show_deadWood");
		this.show_stones = base.transform.FindComponent<Image>("show_stones");
		this.show_glas = base.transform.FindComponent<Image>("show_glas");
		this.show_paper = base.transform.FindComponent<Image>("show_paper");
		this.show_fircone = base.transform.FindComponent<Image>("show_fircone");
		this.show_milk = base.transform.FindComponent<Image>("show_milk");

        this.show_images = new Image[8] 
        { show_bamboo	        ,
		  show_wood             ,
          show_deadWood         ,    
          show_stones           , 
          show_glas             , 
          show_paper            , 
          show_fircone          , 
          show_milk          
        };
		
        btnTryAgain = base.transform.FindComponent<Button>("BtnTryAgain");
        btnTryAgain.onClick.AddListener(OnBtnTryAgainClicked);

        btnLeft = base.transform.FindComponent<Button>("BtnLeft");
        btnLeft.onClick.AddListener(OnButtonLeftClicked);
        imgLeftButtonImage = btnLeft.transform.FindComponent<Image>("ImgIcon");

        btnRight = base.transform.FindComponent<Button>("BtnRight");
        btnRight.onClick.AddListener(OnButtonRightClicked);
        imgRightButtonImage = btnRight.transform.FindComponent<Image>("ImgIcon");

        // Triggers UpdateUIOnLevelChange, which sets the first round's icons.
        this.Level = 1;    

        // Each dialogue is built from three localisation keys; the five outcome dialogues run from
        // worst to best.
        LinearDialogueFactory factory = new LinearDialogueFactory();
        Dialogue dialogueStart = factory.Create(LocalizationKey.BEEHOUSE_DIALOGUE_START_TEXT_1,  LocalizationKey.BEEHOUSE_DIALOGUE_START_TEXT_2, LocalizationKey.BEEHOUSE_DIALOGUE_START_TEXT_3);
        Dialogue dialogueVeryVeryBad = factory.Create(LocalizationKey.BEEHOUSE_DIALOGUE_VERY_VERY_BAD_TEXT_1, 
                                                      LocalizationKey.BEEHOUSE_DIALOGUE_VERY_VERY_BAD_TEXT_2,
                                                      LocalizationKey.BEEHOUSE_DIALOGUE_VERY_VERY_BAD_TEXT_3);
        Dialogue dialogueVeryBad = factory.Create(LocalizationKey.BEEHOUSE_DIALOGUE_VERY_BAD_TEXT_1, 
                                                  LocalizationKey.BEEHOUSE_DIALOGUE_VERY_BAD_TEXT_2,
                                                  LocalizationKey.BEEHOUSE_DIALOGUE_VERY_BAD_TEXT_3);
        Dialogue dialogueBad = factory.Create(LocalizationKey.BEEHOUSE_DIALOGUE_BAD_TEXT_1, 
                                              LocalizationKey.BEEHOUSE_DIALOGUE_BAD_TEXT_2,
                                              LocalizationKey.BEEHOUSE_DIALOGUE_BAD_TEXT_3);
        Dialogue dialogueGood = factory.Create(LocalizationKey.BEEHOUSE_DIALOGUE_GOOD_TEXT_1, 
                                               LocalizationKey.BEEHOUSE_DIALOGUE_GOOD_TEXT_2,
                                               LocalizationKey.BEEHOUSE_DIALOGUE_GOOD_TEXT_3);
        Dialogue dialogueVeryGood = factory.Create(LocalizationKey.BEEHOUSE_DIALOGUE_VERY_GOOD_TEXT_1, 
                                                   LocalizationKey.BEEHOUSE_DIALOGUE_VERY_GOOD_TEXT_2,
                                                   LocalizationKey.BEEHOUSE_DIALOGUE_VERY_GOOD_TEXT_3);

        this.phonecallStart = new Phonecall(dialogueStart);
        // Keys 0 to 4 equal the possible correct-answer counts, so every finish finds a call:
        // three correct picks, for example, give the good call.
        this.phonecallMap = new Dictionary<int, Phonecall>
        {
            { 0, new Phonecall(dialogueVeryVeryBad) },
            { 1, new Phonecall(dialogueVeryBad) },
            { 2, new Phonecall(dialogueBad) },
            { 3, new Phonecall(dialogueGood) },
            { 4, new Phonecall(dialogueVeryGood) },
        };

        // Points the named Canvas at the main camera so the UI renders over the 2D scene through
        // that camera.
        Camera mainCamera = Camera.main;
        Canvas canvasAbove2DEnvironment = gameObject.FindComponent<Canvas>("Canvas");
        canvasAbove2DEnvironment.worldCamera = mainCamera;
        this.sndClickBad = new SoundClip("CLICK_BAD");
        this.sndClickGood = new SoundClip("CLICK_GOOD");

        base.Init(minigame);
    }

    /// <summary>
    /// Base Show runs first; the intro call only starts the first time this view is shown.
    /// </summary>
    public override void Show()
    {
        base.Show();

        if (!this.hasShownDialogue)
        {
            this.hasShownDialogue = true;
            GameController.Self.StartPhonecall(phonecallStart);
        }
    }

    /// <summary>
    /// Also called by the try-again button; clears the flag and count, returns to round 1 (which
    /// refreshes the icons), puts the score and slider back to 0.5 without animation, hides the
    /// revealed pictures and shows the choice buttons again.
    /// </summary>
    protected override void Reset()
    {
        isCompleted = false;
        correctAnswerCount = 0;
        this.Level = 1;
        this.currentPoints = POINTS_START;
        if (this.sliderAnimation != null) StopCoroutine(this.sliderAnimation);
        this.slider.value = currentPoints;

        foreach (Image image in this.show_images ) {
            image.gameObject.SetActive (false);
        }

        btnLeft.gameObject.SetActive(true);
        btnRight.gameObject.SetActive(true);
        btnTryAgain.gameObject.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Called from the Level setter on every assignment.
    /// </summary>
    private void UpdateUIOnLevelChange()
    {
        int level = this.Level;
        // After round 4 Level becomes 5, which ends the game instead of looking up a key that
        // levels does not hold.
        if (level > LEVEL_COUNT)
        {
            OnGameCompleted();
            return;
        }

        ItemTypePair pair = levels[level];
        SetIcon(this.imgRightButtonImage, pair.rightType);
        SetIcon(this.imgLeftButtonImage, pair.leftType);
    }

    /// <summary>
    /// Each of these makes one picture fully transparent and fades it to opaque over the given
    /// seconds; the numbers follow the show_images order.
    /// </summary>
    private void ShowFadeAlpha1 (float duration) {
        this.show_bamboo.canvasRenderer.SetAlpha (0.0f);
		this.show_bamboo.CrossFadeAlpha (1.0f, duration, false);
    }
    private void ShowFadeAlpha2 (float duration) {
        this.show_wood.canvasRenderer.SetAlpha (0.0f);
		this.show_wood.CrossFadeAlpha (1.0f, duration, false);
    }
    private void ShowFadeAlpha3 (float duration) {
        this.show_deadWood.canvasRenderer.SetAlpha (0.0f);
		this.show_deadWood.CrossFadeAlpha (1.0f, duration, false);
    }
    private void ShowFadeAlpha4 (float duration) {
        this.show_stones.canvasRenderer.SetAlpha (0.0f);
		this.show_stones.CrossFadeAlpha (1.0f, duration, false);
    }
    private void ShowFadeAlpha5 (float duration) {
        this.show_glas.canvasRenderer.SetAlpha (0.0f);
		this.show_glas.CrossFadeAlpha (1.0f, duration, false);
    }
    private void ShowFadeAlpha6 (float duration) {
        this.show_paper.canvasRenderer.SetAlpha (0.0f);
		this.show_paper.CrossFadeAlpha (1.0f, duration, false);
    }
    private void ShowFadeAlpha7 (float duration) {
        this.show_fircone.canvasRenderer.SetAlpha (0.0f);
		this.show_fircone.CrossFadeAlpha (1.0f, duration, false);
    }
    private void ShowFadeAlpha8 (float duration) {
        this.show_milk.canvasRenderer.SetAlpha (0.0f);
		this.show_milk.CrossFadeAlpha (1.0f, duration, false);
    }

    /// <summary>
    /// Runs synchronously inside the last click's Level increment, so isCompleted is already true
    /// when that click's slider animation finishes.
    /// </summary>
    private void OnGameCompleted() {
        isCompleted = true;

        // The float score becomes a percent: 3 correct and 1 wrong give 0.5 + 0.375 - 0.125 =
        // 0.75, registered as 75.
        int score = Mathf.RoundToInt(currentPoints * 100);
        this.Minigame.RegisterScore( ScoreEntryType.BEEHOUSE_SCORE, score );

        StartCoroutine(StartDialogueDelayedCo(correctAnswerCount));
    }

    /// <summary>
    /// Looks the material up in itemTypeIcons; the icon is null if its sprite failed to load.
    /// </summary>
    private void SetIcon(Image image, BeeHouseMaterial itemType)
    {
        image.sprite = this.itemTypeIcons[itemType];
    }

    private void OnButtonLeftClicked()
    {
        OnButtonClicked(true);
    }

    private void OnButtonRightClicked()
    {
        OnButtonClicked(false);
    }

    private void OnBtnTryAgainClicked()
    {
        Reset();
    }

    /// <summary>
    /// Reads the material from the current round's pair before Level changes, applies the score
    /// step and feedback, then advances Level, which shows the next pair or finishes the game.
    /// </summary>
    private void OnButtonClicked(bool isLeft)
    {
        BeeHouseMaterial beeHouseMaterial;
        if (isLeft)
        {
            beeHouseMaterial = levels[this.Level].leftType;
        }
        else
        {
            beeHouseMaterial = levels[this.Level].rightType;
        }

        // The slider animates from the old score to the new one.
        float startValue = currentPoints;

        if (beeHouseMaterial.isProperMaterial)
        {
            correctAnswerCount++;
            GameObject[] hideObjects = new GameObject[] { btnLeft.gameObject, btnRight.gameObject };

            currentPoints += POINTS_STEP;
            // Both choice buttons are hidden while the slider moves, so the next pick waits for
            // the animation.
            SlaveMB.Self.StartCoroutine(AnimateResultCo(hideObjects, slider, startValue, currentPoints, DURATION_BAMBOO));

            AudioController.Play(this.sndClickGood);

            Debug.Log("Button properMclicked");

            // Only one of these typeId checks matches; each reveals and fades in that material's
            // picture and plays its effect.
            if (beeHouseMaterial.typeId == ItemType.BAMBOO) 
            {
                    show_bamboo.gameObject.SetActive (true);
                    ShowFadeAlpha1 (DURATION_BAMBOO);
                    this.beeGoodEffect_Bamboo.Play ();
                }

            if (beeHouseMaterial.typeId == ItemType.STONES) 
            {
                        show_stones.gameObject.SetActive (true);
                    this.beeGoodEffect_Stone.Play ();
                    ShowFadeAlpha4 (DURATION_STONES);
            }

            if (beeHouseMaterial.typeId == ItemType.DEADWOOD) 
            {
                        show_deadWood.gameObject.SetActive (true);
                    this.beeGoodEffect_DeadWood.Play ();
                    ShowFadeAlpha3 (DURATION_DEADWOOD);
            }

            // Wood cube and milk are the round-4 choices, so these branches also swap the choice
            // buttons for the try-again button.
            if (beeHouseMaterial.typeId == ItemType.WOOD_CUBE) 
            {
                        show_wood.gameObject.SetActive (true);
                    this.beeGoodEffect_WoodCube.Play ();
                    ShowFadeAlpha2 (DURATION_WOOD);
                        btnTryAgain.gameObject.SetActive (true);
                        btnLeft.gameObject.SetActive (false);
                        btnRight.gameObject.SetActive (false);
            }
        }
        else
        {
            GameObject[] hideObjects = new GameObject[] { btnLeft.gameObject, btnRight.gameObject };

            // A wrong pick lowers the score by the same step, with a fixed one-second animation.
            currentPoints -= POINTS_STEP;
            SlaveMB.Self.StartCoroutine(AnimateResultCo(hideObjects, slider, startValue, currentPoints, 1f));
            AudioController.Play(this.sndClickBad);

            if (beeHouseMaterial.typeId == ItemType.GLAS) 
            {
                    show_glas.gameObject.SetActive (true);
                    this.beeBadEffect_Glas.Play ();
                    ShowFadeAlpha5 (DURATION_GLAS);
            }

            if (beeHouseMaterial.typeId == ItemType.PAPER) 
            {
                    show_paper.gameObject.SetActive (true);
                    this.beeBadEffect_Paper.Play ();
                    ShowFadeAlpha6 (DURATION_PAPER);
            }

            if (beeHouseMaterial.typeId == ItemType.FIRCONE) 
            {
                    show_fircone.gameObject.SetActive (true);
                    this.beeBadEffect_Fircone.Play ();
                    ShowFadeAlpha7 (DURATION_FIRCONE);
            }

            if (beeHouseMaterial.typeId == ItemType.MILK) 
            {
                        show_milk.gameObject.SetActive (true);
                    ShowFadeAlpha8 (DURATION_MILK);
                    this.beeBadEffect_Milk.Play ();
                        btnTryAgain.gameObject.SetActive (true);
                        btnLeft.gameObject.SetActive (false);
                        btnRight.gameObject.SetActive (false);
            }

        }

        // Must come last: it refreshes the icons for the next round, or on the fourth pick
        // registers the score and schedules the closing call.
        this.Level += 1;
        if (currentLevel > LEVEL_COUNT)
        {
            Debug.Log("finished");
        }
    }

    /// <summary>
    /// Loads from Resources by path; Resources.Load returns null when nothing is found there.
    /// </summary>
    private Sprite GetSprite(string name)
    {
        return Resources.Load<Sprite>(BASE_PATH + name);
    }

    /// <summary>
    /// Hides the given objects, waits for the slider to reach the target, then shows them again
    /// unless the game has completed in the meantime.
    /// </summary>
    private IEnumerator AnimateResultCo(GameObject[] hideObjects, Slider slider, 
                                        float startValue, float targetValue, float duration)
    {
        foreach (GameObject hideObject in hideObjects)
        {
            hideObject.SetActive(false);
        }

        sliderAnimation = StartCoroutine(SliderLerpCo(slider, startValue, targetValue, duration));
        yield return sliderAnimation;

        // After the last round the buttons stay hidden, leaving the try-again button that the
        // round-4 branch showed.
        if (isCompleted) yield break;

        foreach (GameObject hideObject in hideObjects)
        {
            hideObject.SetActive(true);
        }
    }

    /// <summary>
    /// Moves the slider linearly by scaled game time, once per frame: with start 0.5, target 0.625
    /// and duration 1, the value half a second in is 0.5625.
    /// </summary>
    private IEnumerator SliderLerpCo(Slider slider, float startValue, float targetValue, float duration)
    {
        float startTime = Time.time;
        float endTime = startTime + duration;
        
        // A zero duration skips the loop and jumps straight to the target.
        while (Time.time < endTime)
        {
            float progress = (Time.time - startTime) / duration;
            float newValue = Mathf.Lerp(startValue, targetValue, progress);
            slider.value = newValue; 
            yield return new WaitForEndOfFrame();
        }

        // The last frame may stop short of the target, so the target is set exactly at the end.
        slider.value = targetValue;
    }

    /// <summary>
    /// Waits 1.5 seconds of scaled time so the last animation can play, then starts the call
    /// matching the final count, taken at completion so that a try-again meanwhile does not change it.
    /// </summary>
    private IEnumerator StartDialogueDelayedCo(int finalCorrectAnswerCount)
    {
        yield return new WaitForSeconds(1.5f);
        Phonecall phonecall = phonecallMap[finalCorrectAnswerCount];
        GameController.Self.StartPhonecall(phonecall);
        Debug.Log("waiting dialogue");
    }

    /// <summary>
    /// The two materials of one round, in button order.
    /// </summary>
    struct ItemTypePair
    {
        public readonly BeeHouseMaterial leftType;
        public readonly BeeHouseMaterial rightType;

        public ItemTypePair(BeeHouseMaterial leftType, BeeHouseMaterial rightType)
        {
            this.leftType = leftType;
            this.rightType = rightType;
        }
    }
}
