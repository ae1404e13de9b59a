// EXAMPLE of the host's part, with the stand-in host objects: it builds a sale from its arguments,
// such as "Mivolin=12.34 Visa=20 Cash=5" (a negative amount is paid out), has the add-in pay it,
// prints the tenders and the receipt variables, then has the add-in clear up after the sale.
using System;
using System.Globalization;
using System.Linq;
using Mivolin.Terminal.Adapter.RMS.Interface;

namespace RmsHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var tenders = args.Select((arg, index) =>
            {
                var amount = decimal.Parse(arg.Split('=')[1], CultureInfo.InvariantCulture);
                return new Tender(index + 1, arg.Split('=')[0], Math.Max(amount, 0), Math.Max(-amount, 0));
            }).ToList();
            // The host lists every tender of the store, the cash one among them.
            if (!tenders.Any(tender => tender.Descriptor.Description.ToLower() == "cash"))
                tenders.Add(new Tender(tenders.Count + 1, "Cash", 0, 0));
            object session = new Session(new Transaction(tenders.ToArray()));

            var paid = new MivolinTerminalRMSInterface().Process(ref session);
            Console.WriteLine("Process returned {0}", paid);
            Print((Session)session);

            new MivolinTerminalRMSClear().Process(ref session);
            Console.WriteLine("After Clear");
            Print((Session)session);
            return paid ? 0 : 1;
        }

        private static void Print(Session session)
        {
            foreach (Tender tender in session.Transaction.Tenders)
                Console.WriteLine("Tender {0} '{1}': AmountIn {2}, AmountOut {3}", tender.Key, tender.Descriptor.Description, tender.AmountIn, tender.AmountOut);
            for (var index = 1; index <= 10; index++)
                if (session.Variable(index) != null)
                    Console.WriteLine("Variable({0}):{1}{2}", index, Environment.NewLine, session.Variable(index));
        }
    }
}
