/*
 * Keeps the token balance, an all-time earned total and a trading flag as static fields shared by
 * every caller; the setters overwrite them outright, while the gain and lose calls adjust them
 * during play.
 */
namespace SpaceCraft
{
    public static class TokensHandler
    {
        public static void SetTotalTokens(int _tokensNumber)
        {
            tokensNumber = _tokensNumber;
        }

        // getter
        public static int GetTokensNumber()
        {
            return tokensNumber;
        }

        // add to tokens
        public static void GainTokens(int _tokensGained)
        {
            // A gain moves both counters, so gaining 10 raises the balance and the all-time total
            // by 10 each; a negative value lowers both and, failing the check below, shows no
            // popup.
            tokensNumber += _tokensGained;
            allTimeTerraTokens += _tokensGained;
            if (_tokensGained > 0) { Managers.GetManager<PopupsHandler>().PopupNewTokens(_tokensGained); }
        }

        // decrease tokens number
        public static void LoseTokens(int _tokensLost)
        {
            // Only the balance drops here, so spending never lowers the all-time total.
            tokensNumber -= _tokensLost;
        }

        // trading allowed ?
        public static bool GetIsTradingActivated()
        {
            return isTradingActivated;
        }

        // turn trading allowed ?
        public static void SetIsTradingActivated(bool _isTradingActivated)
        {
            isTradingActivated = _isTradingActivated;
        }

        // all time gained tokens
        public static int GetAllTimeTokensNumber()
        {
            return allTimeTerraTokens;
        }

        // all time gained tokens
        public static void SetAllTimeTokensNumber(int _allTimeTerraTokens)
        {
            allTimeTerraTokens = _allTimeTerraTokens;
        }

        // ------------------------
        // ---- Stored values
        // ------------------------
        private static int tokensNumber = 0;

        private static int allTimeTerraTokens = 0;
        private static bool isTradingActivated = false;

    }
}
