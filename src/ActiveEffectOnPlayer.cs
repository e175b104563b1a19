/*
 * Pairs an EffectOnPlayer asset with a countdown of its remaining duration, which callers read and
 * overwrite through the getter and setter.
 */
namespace SpaceCraft
{
    public class ActiveEffectOnPlayer
    {
        public EffectOnPlayer effectOnPlayer;
        public int durationLeft;

        public ActiveEffectOnPlayer(EffectOnPlayer _effectOnPlayer)
        {
            this.effectOnPlayer = _effectOnPlayer;

            // The countdown starts at the asset's full duration; this class never writes to the
            // asset.
            durationLeft = _effectOnPlayer.GetEffectDuration();
        }

        public EffectOnPlayer GetActiveEffect()
        {
            return this.effectOnPlayer;
        }

        public int GetDurationLeft()
        {
            return this.durationLeft;
        }

        public void SetDurationLeft(int _durationLeft)
        {
            this.durationLeft = _durationLeft;
        }
    }
}
