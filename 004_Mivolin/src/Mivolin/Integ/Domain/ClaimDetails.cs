/*
 * Holds a claim's item count and total amount as two plain settable values; the constructor
 * assigns both as given, with no checks on sign or range.
 */
namespace Mivolin.Integ.Domain
{
    public class ClaimDetails
    {
        private int _claimItemsCount;
        private long _totalClaimAmount;

        public int ClaimItemsCount
        {
            get { return _claimItemsCount; }
            set { _claimItemsCount = value; }
        }

        public long TotalClaimAmount
        {
            get { return _totalClaimAmount; }
            set { _totalClaimAmount = value; }
        }

        public ClaimDetails(int claimItemsCount, long totalClaimAmount)
        {
            ClaimItemsCount = claimItemsCount;
            TotalClaimAmount = totalClaimAmount;
        }
    }
}
