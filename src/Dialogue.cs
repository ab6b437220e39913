/*
 * Drives a scripted tutorial dialogue from parallel arrays indexed by message number, which hold
 * each message's text, hold time, chaining, skippability, pre-delay and portrait choice.
 * DialogueInitialization fills the arrays and starts the first message for a fresh game.
 * AnimateText types one message into the box, marks it shown and holds it, then either chains
 * through TextSkip to the next index or closes the box. The Tutorial methods react to game
 * progress by setting currentTextInt and restarting AnimateText, each gated by its own completion
 * flag so it fires once. Coroutines are started by name so that StopCoroutine with the same name
 * can cancel them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dialogue : MonoBehaviour {
    /// <summary>
    /// Seconds waited between typed characters; AnimateText and TextSkip set it back to .005.
    /// </summary>
    public float textSpeed = .005f;
    public Homebase homebase;
    public Planets planets;
    public UIManager uiManager;
    public Prestige prestige;
    public GameObject dialogueBox;
    public Text dialogueText;
    /// <summary>
    /// These arrays are read at the same index, currentTextInt: textString, textTimer,
    /// stringAfterBool, textSkippableBool, textTimeDelay, lunaEnabledBool, lunaSpriteInt and
    /// dialogueShownSaveBool. Each must be long enough for index 27, the highest one filled below.
    /// </summary>
    public string[] textString;
    /// <summary>
    /// Seconds a fully typed message stays up; 10000 keeps it up until another step stops
    /// AnimateText.
    /// </summary>
    public int[] textTimer;
    /// <summary>
    /// When true, the message at the next index follows automatically after the hold, through
    /// TextSkip.
    /// </summary>
    public bool[] stringAfterBool;
    /// <summary>
    /// When false, TextSkip can neither advance nor close this message.
    /// </summary>
    public bool[] textSkippableBool;
    /// <summary>
    /// Seconds AnimateText waits before the box opens for this message.
    /// </summary>
    public float[] textTimeDelay;
    /// <summary>
    /// Index of the message AnimateText shows; tutorial steps set it before restarting the
    /// coroutine, and TextSkip increments it when chaining.
    /// </summary>
    public int currentTextInt;
    public bool textAnimatingBool;
    public bool dialogueBoxOpenBool;
    /// <summary>
    /// Cached wait reused by the polling loop in Tutorial2Checker rather than creating a new one
    /// each second.
    /// </summary>
    public WaitForSeconds timer0 = new WaitForSeconds(1);
    /// <summary>
    /// Once-only flags for the Tutorial steps: Tutorial2, Tutorial2Checker, Tutorial3 and Tutorial4
    /// set the first four when they show their message.
    /// </summary>
    public bool tutorialCompleteBool1;
    public bool tutorialCompleteBool2;
    public bool tutorialCompleteBool3;
    public bool tutorialCompleteBool4;
    public bool tutorialCompleteBool5;
    public bool tutorialCompleteBool6;
    public bool tutorialCompleteBool7;
    public bool boostTutorialActiveBool;
    public bool dialogueEnabledBool;
    public bool[] lunaEnabledBool;
    /// <summary>
    /// Portrait per message: 0 picks the normal sprite, 1 the happy one, and any other value the
    /// frustrated one.
    /// </summary>
    public int[] lunaSpriteInt;
    public GameObject lunaObject;
    public Image lunaImage;
    public Sprite lunaNormalSprite;
    public Sprite lunaHappySprite;
    public Sprite lunaFrustratedSprite;
    public Transform[] dialogueLocation;
    /// <summary>
    /// Marks messages already displayed; AnimateText skips a marked message unless
    /// dialogueShownOverride is set.
    /// </summary>
    public bool[] dialogueShownSaveBool;
    /// <summary>
    /// Forces a marked message to play again; only the timed close in AnimateText clears it.
    /// </summary>
    public bool dialogueShownOverride;
    public Color textColorNormal;
    public Color textColorInvisible;

    /// <summary>
    /// Fills the message table only when homebase.gdprAcceptedBool is set; otherwise nothing here
    /// runs and dialogueEnabledBool keeps its existing value.
    /// </summary>
    public void DialogueInitialization() {
        if (homebase.gdprAcceptedBool) {
            dialogueEnabledBool = true;
            textString[0] = "所以这就是我们崭新的母舰。我猜它能行，是时候开始开采了！";
            // Entry 0 holds for 5 seconds and chains, so AnimateText calls TextSkip, which moves
            // currentTextInt to 1 and shows entry 1.
            textTimer[0] = 5;
            stringAfterBool[0] = true;
            textSkippableBool[0] = true;
            lunaEnabledBool[0] = true;

            textString[1] = "附近有几个行星，从左上角的行星开始吧";
            // Entry 1 neither chains nor can be skipped, so it stays until Tutorial2 stops it and
            // shows entry 2.
            textTimer[1] = 10000;
            stringAfterBool[1] = false;
            textSkippableBool[1] = false;
            lunaEnabledBool[1] = true;

            textString[2] = "看起来这个星球有大量的铜矿。我们正在慢慢开采，我们的飞船正在将矿石运回";
            textTimer[2] = 6;
            stringAfterBool[2] = true;
            textSkippableBool[2] = true;
            lunaEnabledBool[2] = true;

            textString[3] = "让我们从升级开采或运输能力开始。我会把它留给你决定";
            textTimer[3] = 5;
            stringAfterBool[3] = true;
            textSkippableBool[3] = false;
            lunaEnabledBool[3] = true;

            textString[4] = "现在点击母舰，这样我们就可以出售刚刚收集到的资源";
            textTimer[4] = 10000;
            stringAfterBool[4] = false;
            textSkippableBool[4] = false;
            lunaEnabledBool[4] = true;

            textString[5] = "卖掉你收集的铜矿。选择矿石，调整滑块到你想出售的数量，然后点击出售";
            textTimer[5] = 10000;
            stringAfterBool[5] = false;
            textSkippableBool[5] = false;
            lunaEnabledBool[5] = true;

            textString[6] = "好极了，现在我们可以把矿井和飞船进一步升级了！";
            textTimer[6] = 5;
            stringAfterBool[6] = false;
            textSkippableBool[6] = true;
            lunaEnabledBool[6] = true;
            // Entries given no sprite index here keep whatever value the array already holds.
            lunaSpriteInt[6] = 1;

            textString[7] = "你应该尽量使速度和运货量与你的开采率相匹配。如果矿石开始在你的星球上储存，你需要提升你的运输能力";
            textTimer[7] = 6;
            stringAfterBool[7] = true;
            textSkippableBool[7] = true;
            lunaEnabledBool[7] = true;

            textString[8] = "我们应该开始研究项目了，点击底部的新项目按钮看一看";
            textTimer[8] = 5;
            stringAfterBool[8] = false;
            textSkippableBool[8] = true;
            // This message appears 0.2 seconds after AnimateText starts.
            textTimeDelay[8] = .2f;
            lunaEnabledBool[8] = true;

            textString[9] = "让我们来看一下提高，点击底部的提高按钮";
            textTimer[9] = 5;
            stringAfterBool[9] = true;
            textSkippableBool[9] = true;
            lunaEnabledBool[9] = true;
            textTimeDelay[9] = 1;

            textString[10] = "通常情况下，提高需要花费暗物质（紫色球）。随着你的进步，你会找到获得暗物质的方法";
            textTimer[10] = 5;
            stringAfterBool[10] = false;
            textSkippableBool[10] = true;
            lunaEnabledBool[10] = true;

            textString[12] = "点击任何一个星球来雇佣管理者";
            textTimer[12] = 5;
            stringAfterBool[12] = false;
            textSkippableBool[12] = true;
            lunaEnabledBool[12] = true;
            textTimeDelay[12] = .8f;

            textString[13] = "太棒了！为我们的星球指派管理者会为生产带来提升";
            textTimer[13] = 5;
            stringAfterBool[13] = false;
            textSkippableBool[13] = true;
            lunaEnabledBool[13] = true;
            lunaSpriteInt[13] = 1;
            textTimeDelay[13] = 1;

            textString[14] = "你的星系价值超过$10 Mil。我会考虑早点卖掉星系来换取'积分'";
            textTimer[14] = 5;
            stringAfterBool[14] = false;
            textSkippableBool[14] = true;
            lunaEnabledBool[14] = true;

            textString[15] = "你的星系价值超过$1 Bil。如果进程看起来很慢，我会考虑早点卖掉星系换取'积分'";
            textTimer[15] = 5;
            stringAfterBool[15] = false;
            textSkippableBool[15] = true;
            lunaEnabledBool[15] = true;

            textString[16] = "现在你可以点击小行星来开采矿石";
            textTimer[16] = 5;
            stringAfterBool[16] = false;
            textSkippableBool[16] = true;
            lunaEnabledBool[16] = true;
            textTimeDelay[16] = 1;

            textString[17] = "既然你之前的星系已经开始运行了，我们分配了较少的心力去照顾它。";
            textTimer[17] = 5;
            stringAfterBool[17] = true;
            textSkippableBool[17] = true;
            lunaEnabledBool[17] = true;
            textTimeDelay[17] = 2;

            textString[18] = "方舟用积分奖励你的辛勤工作。用它们在你的母舰中建造房间";
            textTimer[18] = 5;
            stringAfterBool[18] = false;
            textSkippableBool[18] = true;
            lunaEnabledBool[18] = true;
            lunaSpriteInt[18] = 1;

            textString[19] = "如果没有足够的运货量将全部矿石带走，你的飞船会自动选择价值最高的矿石";
            textTimer[19] = 6;
            stringAfterBool[19] = false;
            textSkippableBool[19] = true;
            lunaEnabledBool[19] = true;
            textTimeDelay[19] = 4;

            textString[20] = "挑战完成三天后才可开启新的挑战";
            textTimer[20] = 5;
            stringAfterBool[20] = false;
            textSkippableBool[20] = true;
            lunaEnabledBool[20] = true;
            textTimeDelay[20] = 2;

            textString[21] = "熔炼你的矿石会将它们转化为价值更高的合金。";
            textTimer[21] = 5;
            stringAfterBool[21] = true;
            textSkippableBool[21] = true;
            lunaEnabledBool[21] = true;
            textTimeDelay[21] = 2;

            textString[22] = "当你有足够的矿石时，你的熔炉就会自动开始熔炼，甚至当你离开时它也会继续工作";
            textTimer[22] = 5;
            stringAfterBool[22] = false;
            textSkippableBool[22] = true;
            lunaEnabledBool[22] = true;
            textTimeDelay[22] = 0;

            textString[23] = "现在您可以看到资源的详细统计数据。查看资源面板中的新按钮";
            textTimer[23] = 5;
            stringAfterBool[23] = false;
            textSkippableBool[23] = true;
            lunaEnabledBool[23] = true;
            textTimeDelay[23] = 1;

            textString[24] = "行星们现在将请求资源。试着点击其中一个星球上方的殖民图标";
            textTimer[24] = 5;
            stringAfterBool[24] = false;
            textSkippableBool[24] = true;
            lunaEnabledBool[24] = true;
            textTimeDelay[24] = 1;

            textString[25] = "不要担心，取消或切换一个熔炼配方将退回你花费在这上面的任何资源。";
            textTimer[25] = 5;
            stringAfterBool[25] = false;
            textSkippableBool[25] = true;
            lunaEnabledBool[25] = true;
            textTimeDelay[25] = 1;

            textString[26] = "如果你的飞船的运输速度快得离谱，它就会显示为一束光束，资源会每秒一次大量传送";
            textTimer[26] = 6;
            stringAfterBool[26] = false;
            textSkippableBool[26] = true;
            lunaEnabledBool[26] = true;
            textTimeDelay[26] = 1;

            textString[27] = "看看你母舰上的新信标";
            textTimer[27] = 5;
            stringAfterBool[27] = false;
            textSkippableBool[27] = true;
            lunaEnabledBool[27] = true;
            textTimeDelay[27] = 1;

            // The first message plays only for a fresh game, with no galaxy sold and the first
            // planet still locked.
            if (dialogueEnabledBool && prestige.galaxiesSold == 0 && !planets.planetUnlocked[0]) {
                Tutorial1();
            }
        }
    }
    /// <summary>
    /// If dialogue is disabled, or the message was already shown and no override is set, the
    /// coroutine ends at once and leaves the box and flags as they were.
    /// </summary>
    public IEnumerator AnimateText() {
        if (dialogueEnabledBool) {
            if (!dialogueShownSaveBool[currentTextInt] || dialogueShownOverride) {
                yield return new WaitForSeconds(textTimeDelay[currentTextInt]);
                if (lunaEnabledBool[currentTextInt]) {
                    lunaObject.SetActive(true);
                    if (lunaSpriteInt[currentTextInt] == 0) {
                        lunaImage.sprite = lunaNormalSprite;
                    }                           
                    else if (lunaSpriteInt[currentTextInt] == 1) {
                        lunaImage.sprite = lunaHappySprite;
                    }                            
                    else {
                        lunaImage.sprite = lunaFrustratedSprite;
                    }
                } else {
                    lunaObject.SetActive(false);
                }
                dialogueBox.SetActive(true);
                dialogueBoxOpenBool = true;
                textAnimatingBool = true;
                // The shown mark is set before typing starts, so a message stopped partway through
                // typing still counts as shown.
                dialogueShownSaveBool[currentTextInt] = true;
                // Runs Length + 1 steps so the final Substring covers the whole string; a
                // 3-character message shows lengths 0, 1, 2 and 3. Each wait lasts at least one
                // frame, so typing advances no faster than one character per frame.
                for (int i = 0; i < textString[currentTextInt].Length + 1; i++) {
                    dialogueText.text = textString[currentTextInt].Substring(0, i);
                    yield return new WaitForSeconds(textSpeed);
                }
                textAnimatingBool = false;
                textSpeed = .005f;
                yield return new WaitForSeconds(textTimer[currentTextInt]);
                // Chaining goes through TextSkip and so obeys the skippable flag: entry 3 chains
                // but cannot be skipped, so its box stays open after the hold.
                if (stringAfterBool[currentTextInt]) {
                    TextSkip();
                } else {
                    // A message that does not chain closes itself here and clears the override, so
                    // later messages respect their shown marks again.
                    dialogueBox.SetActive(false);
                    dialogueBoxOpenBool = false;
                    dialogueShownOverride = false;
                }
                yield break;
            }
        }
    }
    /// <summary>
    /// Queues the message at currentTextInt, which the caller sets first, so that it does not cut
    /// into one already on screen.
    /// </summary>
    public void AnimateTextStart() {
        StartCoroutine(nameof(AnimateTextStartDelayCheck));
    }
    public IEnumerator AnimateTextStartDelayCheck() {
        // Polls once a second; a box left open, such as during a 10000-second hold, keeps this
        // waiting.
        while (dialogueBoxOpenBool) {
            yield return new WaitForSeconds(1);
        }
        StartCoroutine(nameof(AnimateText));
        yield break;
    }
    /// <summary>
    /// Handles both the player's skip and automatic chaining. A finished skippable message advances
    /// to the next index if it chains and otherwise closes the box; while text is still typing,
    /// this only sets textSpeed back to .005.
    /// </summary>
    public void TextSkip() {
        if (textSkippableBool[currentTextInt]) {
            if (!textAnimatingBool) {
                StopCoroutine(nameof(AnimateText));
                if (stringAfterBool[currentTextInt]) {
                    // The next index must be within the arrays; entry 27 does not chain, so chains
                    // through the filled entries end there.
                    currentTextInt++;
                    StartCoroutine(nameof(AnimateText));
                } else {
                    // Unlike the timed close in AnimateText, this leaves dialogueShownOverride
                    // unchanged.
                    dialogueBox.SetActive(false);
                    dialogueBoxOpenBool = false;
                    StopCoroutine(nameof(AnimateText));
                }
            } else {
                textSpeed = .005f;
            }
        } else if (textAnimatingBool) {
            textSpeed = .005f;
        }
    }
    /// <summary>
    /// Starts entry 0 after a 1.5 second delay and meanwhile locks the home planet button and the
    /// first bottom-bar button, switching it to its inactive look; Tutorial2 undoes this lock.
    /// </summary>
    public void Tutorial1() {
        StartCoroutine(nameof(Tutorial1Delay));
        uiManager.homePlanetButton.interactable = false;
        uiManager.bottomBarButton[0].interactable = false;
        uiManager.bottomBarButtonImage[0].sprite = uiManager.bottomBarInactiveButtonSprite;
        uiManager.bottomBarActiveIcon[0].SetActive(false);
        uiManager.bottomBarInactiveIcon[0].SetActive(true);
    }
    public IEnumerator Tutorial1Delay() {
        yield return new WaitForSeconds(1.5f);
        currentTextInt = 0;
        StartCoroutine(nameof(AnimateText));
        yield break;
    }

    /// <summary>
    /// Runs once, and only while no planet is unlocked and no galaxy is sold. It cuts off entry 1,
    /// shows entry 2 (which chains into 3), starts the progress checker and restores the controls
    /// that Tutorial1 locked.
    /// </summary>
    public void Tutorial2() {
        if (homebase.planetsUnlocked == 0 && prestige.galaxiesSold == 0 && !tutorialCompleteBool1) {
            tutorialCompleteBool1 = true;
            StopCoroutine(nameof(AnimateText));
            currentTextInt = 2;
            StartCoroutine(nameof(AnimateText));
            StartCoroutine(nameof(Tutorial2Checker));
            uiManager.homePlanetButton.interactable = true;
            uiManager.bottomBarButton[0].interactable = true;
            uiManager.bottomBarButtonImage[0].sprite = uiManager.bottomBarActiveButtonSprite;
            uiManager.bottomBarActiveIcon[0].SetActive(true);
            uiManager.bottomBarInactiveIcon[0].SetActive(false);
        }
    }
    /// <summary>
    /// After a 19 second wait, polls every second until resource 0 is above zero and any of planet
    /// 0's mining speed, cargo or speed levels is above 1, then shows entry 4 once. If
    /// tutorialCompleteBool2 is already set, the loop keeps polling until Tutorial3 stops it.
    /// </summary>
    public IEnumerator Tutorial2Checker() {
        yield return new WaitForSeconds(19);
        while (true) {
            if (homebase.resourceCount[0] > 0) {
                if (planets.miningSpeedLevel[0] > 1 || planets.cargoLevel[0] > 1 || planets.speedLevel[0] > 1) {
                    if (!tutorialCompleteBool2) {
                        StopCoroutine(nameof(AnimateText));
                        currentTextInt = 4;
                        StartCoroutine(nameof(AnimateText));
                        tutorialCompleteBool2 = true;
                        uiManager.bottomBarButton[0].interactable = true;
                        yield break;
                    }
                }
            }
            yield return timer0;
        }
    }
    /// <summary>
    /// Once a planet is unlocked, stops the checker so entry 4 cannot appear afterwards, then shows
    /// entry 5 once.
    /// </summary>
    public void Tutorial3() {
        if (!tutorialCompleteBool3 && homebase.planetsUnlocked>0 && prestige.galaxiesSold == 0) {
            StopCoroutine(nameof(Tutorial2Checker));
            StopCoroutine(nameof(AnimateText));
            currentTextInt = 5;
            StartCoroutine(nameof(AnimateText));
            tutorialCompleteBool3 = true;
        }
    }
    /// <summary>
    /// Shows entry 6 once, with no other condition.
    /// </summary>
    public void Tutorial4() {
        if (!tutorialCompleteBool4) {
            StopCoroutine(nameof(AnimateText));
            currentTextInt = 6;
            StartCoroutine(nameof(AnimateText));
            tutorialCompleteBool4 = true;
        }
    }
    public void Tutorial5() {
        if (!tutorialCompleteBool5) {
        }
    }
}
