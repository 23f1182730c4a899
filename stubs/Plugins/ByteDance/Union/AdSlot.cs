// Stand-in for the ad network SDK: the native SDK cannot be had here. The slot keeps only what
// this stand-in uses; the other setters accept their value and drop it.
namespace ByteDance.Union
{
    public enum AdOrientation
    {
        Vertical,
        Horizontal,
    }

    public sealed class AdSlot
    {
        internal string CodeId;
        /// <summary>
        /// The Android orientation code.
        /// </summary>
        internal int Orientation;
        internal string RewardName;
        internal int RewardAmount;

        public sealed class Builder
        {
            private readonly AdSlot slot = new AdSlot();

            public Builder SetCodeId(string codeId)
            {
                slot.CodeId = codeId;
                return this;
            }

            public Builder SetOrientation(AdOrientation orientation)
            {
                slot.Orientation = orientation.ToAndroid();
                return this;
            }

            public Builder SetRewardName(string rewardName)
            {
                slot.RewardName = rewardName;
                return this;
            }

            public Builder SetRewardAmount(int rewardAmount)
            {
                slot.RewardAmount = rewardAmount;
                return this;
            }

            public Builder SetExpressViewAcceptedSize(float width, float height)
            {
                return this;
            }

            public Builder SetSupportDeepLink(bool support)
            {
                return this;
            }

            public Builder SetImageAcceptedSize(int width, int height)
            {
                return this;
            }

            public Builder SetAdCount(int count)
            {
                return this;
            }

            public Builder SetUserID(string userId)
            {
                return this;
            }

            public Builder SetMediaExtra(string mediaExtra)
            {
                return this;
            }

            public AdSlot Build()
            {
                return slot;
            }
        }
    }
}
