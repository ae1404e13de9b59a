// STAND-IN for the retail POS host's objects that the add-in reaches by late binding (the host
// itself cannot be had here): a sale's Session with its Transaction, the Tenders and each Tender,
// with only the members the add-in calls.
using System.Collections;
using System.Collections.Generic;

namespace RmsHost
{
    public class Session
    {
        private readonly Dictionary<int, string> _variables = new Dictionary<int, string>();

        public Session(Transaction transaction)
        {
            Transaction = transaction;
        }

        public Transaction Transaction { get; private set; }

        /// <summary>
        /// The host's numbered session variables; an unset one is null.
        /// </summary>
        public object Variable(int index)
        {
            string value;
            return _variables.TryGetValue(index, out value) ? value : null;
        }

        public void Variable(int index, string value)
        {
            _variables[index] = value;
        }
    }

    public class Transaction
    {
        public Transaction(params Tender[] tenders)
        {
            Tenders = new Tenders(tenders);
        }

        public Tenders Tenders { get; set; }

        public decimal TotalDue
        {
            get
            {
                decimal total = 0;
                foreach (Tender tender in Tenders) total += tender.AmountIn - tender.AmountOut;
                return total;
            }
        }
    }

    public class Tenders : IEnumerable
    {
        private readonly List<Tender> _tenders;

        public Tenders(IEnumerable<Tender> tenders)
        {
            _tenders = new List<Tender>(tenders);
        }

        public IEnumerator GetEnumerator()
        {
            return _tenders.GetEnumerator();
        }
    }

    /// <summary>
    /// Amounts are in dollars; money paid out is in AmountOut.
    /// </summary>
    public class Tender
    {
        public Tender(int key, string description, decimal amountIn, decimal amountOut)
        {
            Key = key;
            Descriptor = new TenderDescriptor { Description = description };
            AmountIn = amountIn;
            AmountOut = amountOut;
        }

        public int Key { get; private set; }
        public TenderDescriptor Descriptor { get; private set; }
        public decimal AmountIn { get; set; }
        public decimal AmountOut { get; set; }
    }

    public class TenderDescriptor
    {
        public string Description { get; set; }
    }
}
