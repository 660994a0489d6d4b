/*
 * Shows one player's bet on a betting screen and lets the player adjust it. Initialize must run
 * first: it stores the nickname and the BettingHUD that the other methods use, and it requests the
 * character render. While this element is highlighted, Up and Down input changes the bet by the
 * HUD's chip size. Each change updates the label and is pushed to the HUD through SetBet.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BettingCharacterContainer : UINavigationElement
{
    public Image CharacterRender;
    public Image Background;

    public UINavigationElement UpNavigator;
    public UINavigationElement DownNavigator;

    public TMP_Text BettedAmount;

    public int amount { get; set; }
    public string playerNickName { get; set; }


    private BettingHUD bettingHUD;

    private OnlineManager onlineManager { get { return GameManager.Instance.OnlineManager;}}
    private FileLoadingManager fileLoadingManager { get { return GameManager.Instance.FileLoadingManager;}}
    private UIManager uiManager { get { return GameManager.Instance.UIManager;}}

    public void Initialize(int character, string nickName, BettingHUD bettingHUD)
    {
        playerNickName = nickName;
        this.bettingHUD = bettingHUD;

        fileLoadingManager.LoadCharacterRenderSprite("BettingCharacterRender" + playerNickName, character, 0);
        // The loaded event is static and shared by every load request, so the handler filters by
        // operation ID and unsubscribes once its own render arrives.
        FileLoadingManager.CharacterRenderLoaded += CharacterRenderLoaded;
    }

    public void SetColor(StellarCharacterData characterData)
    {
        CharacterHUD character = uiManager.MatchHUD.GetCharacterHUDByNickname(playerNickName);

        Background.color = character.GetColorData(characterData.StellarCharacter.SpawnOrder).ShadowColor;
    }

    public void SetData()
    {
        // Match mode reads the match-wide bet and round mode reads the per-round bet for this
        // nickname.
        if(bettingHUD.MatchBetMode)
        {
            PlayerBetData data = onlineManager.BettingManager.MatchBettingData.GetPlayerBet(playerNickName);
            amount = data.Amount;
        }
        else
        {
            PlayerBetData data = onlineManager.BettingManager.RoundBettingData.GetPlayerBet(playerNickName);
            amount = data.Amount;
        }

        BettedAmount.text = amount.ToString();
    }

    public void Update()
    {
        if(highlighted)
        {
            if(inputSystem.GetUIInputDown(UIKey.Down, "", false))
                DecreaseBet();
                
            if(inputSystem.GetUIInputDown(UIKey.Up, "", false))
                IncrementBet();
        }
    }

    public void IncrementBet()
    {
        int currency = onlineManager.BettingManager.GetCurrencyAmount();

        int otherBets = 0;
        // In round mode all containers share one currency pool. For example, with currency 100,
        // chip 10, other bets 50 and amount 30, the check is 50+30+10=90<100, so the amount
        // becomes 40. The next press gives 100, which is not below 100, so it is refused.
        if (!bettingHUD.MatchBetMode)
        {
            foreach (var element in bettingHUD.BettingContainers)
            {
                if (element != this)
                    otherBets += element.amount;
            }
        }

        if(otherBets + amount + bettingHUD.GetChip() < currency)
        {
            amount += bettingHUD.GetChip();
            BettedAmount.text = amount.ToString();
            bettingHUD.SetBet(playerNickName, amount);
        }
        
        // In match mode every other container is zeroed, even when the increment above was
        // refused, so only this player keeps a bet.
        if (bettingHUD.MatchBetMode)
        {  
            foreach (var element in bettingHUD.BettingContainers)
            {
                if (element != this)
                    element.Reset();
            }
        }
    }

    public void Reset()
    {
        amount = 0;
        BettedAmount.text = amount.ToString();
        
        // The null check lets Reset run before Initialize has stored the HUD.
        if (bettingHUD != null)
            bettingHUD.SetBet(playerNickName, amount);
    }
    
    public void DecreaseBet()
    {
        // Once a match bet has been sent, it cannot drop below the sent amount. With 50 sent, a
        // chip of 10 and an amount of 60, it may go to 50 but no lower.
        if (bettingHUD.MatchBetMode && onlineManager.BettingManager.MatchBettingData.BetSend)
        {
            int tempAmount = amount - bettingHUD.GetChip();
            if (onlineManager.BettingManager.MatchSendBet.Amount > tempAmount)
                return;
        }
        
        int currency = onlineManager.BettingManager.GetCurrencyAmount();
        
        if(currency - amount < 0)
            return;
        
        amount -= bettingHUD.GetChip();

        // Clamps a partial chip, so an amount of 5 with a chip of 10 becomes 0.
        if(amount < 0)
            amount = 0;
        
        BettedAmount.text = amount.ToString();
        bettingHUD.SetBet(playerNickName, amount);
    }

    public override void ToggleHighlight(bool highlighted, int playerIndex = 0)
    {
        base.ToggleHighlight(highlighted, playerIndex);
    }

    public override void ElementSelected(int playerIndex = 0)
    {
        base.ElementSelected(playerIndex);
    }

    private void CharacterRenderLoaded(string operationID, Sprite sprite)
    {
        if (operationID != "BettingCharacterRender" + playerNickName)
            return;

        CharacterRender.sprite = sprite;

        FileLoadingManager.CharacterRenderLoaded -= CharacterRenderLoaded;
    }
}
