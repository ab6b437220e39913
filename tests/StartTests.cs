/*
 * Checks a fresh game that has not accepted consent yet: starting cash text and consent panel, how
 * the back key closes panels or opens the exit screen, compact cash formatting, and touch-drag
 * camera panning.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void NewGameShowsConsentAndAcceptStartsTheTutorial()
    {
        Assert.Equal("$ 180", uiManager.cashText.text);
        Assert.True(homebase.gdprPanel.activeSelf);
        Assert.False(homebase.gdprAcceptButton.interactable);
        Assert.True(uiManager.planetObject[3].activeSelf);

        // The checkbox toggles, so two clicks leave it unchecked and Accept disabled; a third
        // click checks it.
        homebase.GDPRCheckBoxClick();
        homebase.GDPRCheckBoxClick();
        Assert.False(homebase.gdprAcceptButton.interactable);

        homebase.GDPRCheckBoxClick();
        homebase.GDPRAccept();
        Run(2);
        Assert.False(homebase.gdprPanel.activeSelf);
        Assert.True(Get<Dialogue>().dialogueBox.activeSelf);
    }

    [Fact]
    public void BackKeyClosesThePanelOrShowsTheExitScreen()
    {
        uiManager.ResourcePanelOpen();
        // The first Escape closes the open panel only; a second, with nothing open, shows the exit
        // screen.
        Input.PressKey(KeyCode.Escape);
        PlayerLoop.Frame(0.1f);
        Assert.False(uiManager.resourcePanelOpenBool);
        Assert.False(uiManager.exitScreen.activeSelf);

        Input.PressKey(KeyCode.Escape);
        PlayerLoop.Frame(0.1f);
        Assert.True(uiManager.exitScreen.activeSelf);
        uiManager.ExitScreenClose();
        Assert.False(uiManager.exitScreen.activeSelf);

        Select(0, s => s.PlanetSelectIntFunction());
        uiManager.PlanetPanelOpen();
        // With the manager panel over the planet panel, Escape closes just the top one.
        uiManager.ManagerPanelOpen();
        Input.PressKey(KeyCode.Escape);
        PlayerLoop.Frame(0.1f);
        Assert.True(uiManager.planetPanel.activeSelf);
        Assert.False(uiManager.exitScreen.activeSelf);
        uiManager.ExitGame();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void CashChangeReachesTheCashTextFormatted()
    {
        // 1234567 is shown with two decimals and an M suffix: $ 1.23M.
        homebase.cash = 1234567;
        uiManager.CashUpdate();
        Run(1);
        Assert.Equal("$ 1.23M", uiManager.cashText.text);
    }

    [Fact]
    public void DragMovesTheCameraAgainstTheFinger()
    {
        Input.AddTouch(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(10, 0) });
        PlayerLoop.Frame(0.1f);
        // A 10-unit rightward finger move shifts the camera 1 unit left, opposite the drag, at 0.1
        // per unit.
        Assert.Equal(-1f, Get<CameraZoomPan>().transform.localPosition.x, 3);
    }
}
