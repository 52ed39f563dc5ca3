// Stands in for the MetaTrader 4 strategy tester and the expert that talks to the window, a host
// program that cannot run here. It plays a ticks file ("HH:MM:SS bid ask" a line; a bar is the ticks
// of one minute), posts prices and orders to the window's adapter over Remoting and carries out the
// commands that the window queues.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using MT4TestBuddy;

namespace MT4Tester
{
    class Program
    {
        private static BuddyAdapter _adapter;
        private static StaticMutex _mutex;
        private static List<Order> _orders = new List<Order>();
        private static int _nextTicket = 1;
        /// <summary>
        /// The starting balance is fixed at 10000 here. The MT4 tester instead takes it from its
        /// initial deposit setting.
        /// </summary>
        private static double _balance = 10000;
        private static double _bid;
        private static double _ask;
        private static double _high;
        private static double _low;
        private static bool _pauseOnChange;
        private static bool _ordersChanged;
        private static string _skipMinute;

        static void Main(string[] args)
        {
            string[] ticks = File.ReadAllLines(args[0]);
            int wait = args.Length > 1 ? int.Parse(args[1]) : 1000;
            _adapter = (BuddyAdapter)Activator.GetObject(typeof(BuddyAdapter), "http://127.0.0.1:998/adapteruri");
            _mutex = new StaticMutex("MT4BUDDY");
            string firstBid = ticks[0].Split(' ')[1];
            int digits = firstBid.Length - firstBid.IndexOf('.') - 1;
            _adapter.UpdateSymbolInfo(digits, Math.Pow(10, -digits));
            foreach (string tick in ticks)
            {
                string[] f = tick.Split(' ');
                string minute = f[0].Substring(0, 5);
                if (_skipMinute != null && _skipMinute != minute)
                {
                    _skipMinute = null;
                }
                _bid = double.Parse(f[1], CultureInfo.InvariantCulture);
                _ask = double.Parse(f[2], CultureInfo.InvariantCulture);
                TakeCommands(minute);
                bool testerChanged = FillAndStop();
                if ((_high > 0 && _bid >= _high) || (_low > 0 && _bid <= _low) || (_pauseOnChange && testerChanged))
                {
                    Console.WriteLine("pause at " + tick);
                    _adapter.SetPause(1);
                }
                Report();
                if (_skipMinute == null)
                {
                    Thread.Sleep(wait);
                }
                while (_adapter.Pause == 1)
                {
                    Thread.Sleep(100);
                    TakeCommands(minute);
                    Report();
                }
            }
            Console.WriteLine("balance " + _balance.ToString("0.00", CultureInfo.InvariantCulture));
        }

        private static void TakeCommands(string minute)
        {
            _mutex.Lock();
            try
            {
                // Mono's named mutex does not reach the window's process: clear only when there was something to read.
                int count = _adapter.GetCommandCount();
                for (int i = 0; i < count; i++)
                {
                    int cmd = _adapter.GetCommand(i);
                    if (cmd == 0)
                    {
                        Open(_adapter.GetType(i), _adapter.GetPrice(i), _adapter.GetLot(i), _adapter.GetSL(i), _adapter.GetTP(i));
                    }
                    else if (cmd == 2)
                    {
                        foreach (Order o in _orders.ToArray())
                        {
                            Close(o, "close");
                        }
                    }
                    else if (cmd == 3 || cmd == 4)
                    {
                        int ticket = _adapter.GetTicket(i);
                        Order o = _orders.Find(x => x.Ticket == ticket);
                        if (o != null && cmd == 3)
                        {
                            Close(o, "close");
                        }
                        else if (o != null)
                        {
                            o.SL = _adapter.GetSL(i);
                            o.TP = _adapter.GetTP(i);
                            if (o.Type > MT4Code.OP_SELL)
                            {
                                o.Price = _adapter.GetPrice(i);
                            }
                            _ordersChanged = true;
                            Console.WriteLine("modify #" + o.Ticket + " price " + o.Price + " SL " + o.SL + " TP " + o.TP);
                        }
                    }
                    else if (cmd >= 5 && cmd <= 8)
                    {
                        double price = cmd == 5 || cmd == 7 ? _adapter.GetPrice(i) : 0;
                        if (cmd <= 6)
                        {
                            _high = price;
                        }
                        else
                        {
                            _low = price;
                        }
                        Console.WriteLine("pause at price " + (cmd <= 6 ? ">= " : "<= ") + (price > 0 ? price.ToString() : "off"));
                    }
                    else if (cmd == 9 || cmd == 10)
                    {
                        _pauseOnChange = cmd == 9;
                        Console.WriteLine("pause on order change " + (_pauseOnChange ? "on" : "off"));
                    }
                    else if (cmd == 11)
                    {
                        _skipMinute = minute;
                        Console.WriteLine("skip to next bar");
                    }
                }
                if (count > 0)
                {
                    _adapter.ClearCommand();
                }
            }
            finally
            {
                _mutex.Unlock();
            }
        }

        private static void Open(int type, double price, double lot, double sl, double tp)
        {
            Order o = new Order();
            o.Ticket = _nextTicket++;
            o.Type = type;
            o.Price = type == MT4Code.OP_BUY ? _ask : type == MT4Code.OP_SELL ? _bid : price;
            o.Lot = lot;
            o.SL = sl;
            o.TP = tp;
            _orders.Add(o);
            _ordersChanged = true;
            Console.WriteLine("open #" + o.Ticket + " type " + type + " lot " + lot + " at " + o.Price);
        }

        /// <summary>
        /// Profit treats a lot as 100000 units of price difference counted straight in the account
        /// currency. The MT4 tester uses the symbol's contract size and converts the result to the
        /// deposit currency.
        /// </summary>
        private static double Profit(Order o)
        {
            double diff = o.Type == MT4Code.OP_BUY ? _bid - o.Price : o.Type == MT4Code.OP_SELL ? o.Price - _ask : 0;
            return diff * o.Lot * 100000;
        }

        private static void Close(Order o, string why)
        {
            double profit = Profit(o);
            _balance += profit;
            _orders.Remove(o);
            _ordersChanged = true;
            Console.WriteLine(why + " #" + o.Ticket + " profit " + profit.ToString("0.00", CultureInfo.InvariantCulture));
        }

        // Fills the pending orders whose price is reached and closes the orders whose SL or TP is
        // hit; tells whether it changed any order.
        private static bool FillAndStop()
        {
            bool changed = false;
            foreach (Order o in _orders.ToArray())
            {
                if ((o.Type == MT4Code.OP_BUYSTOP && _ask >= o.Price) || (o.Type == MT4Code.OP_BUYLIMIT && _ask <= o.Price))
                {
                    o.Type = MT4Code.OP_BUY;
                    changed = true;
                    Console.WriteLine("fill #" + o.Ticket + " BUY at " + o.Price);
                }
                else if ((o.Type == MT4Code.OP_SELLSTOP && _bid <= o.Price) || (o.Type == MT4Code.OP_SELLLIMIT && _bid >= o.Price))
                {
                    o.Type = MT4Code.OP_SELL;
                    changed = true;
                    Console.WriteLine("fill #" + o.Ticket + " SELL at " + o.Price);
                }
                else if (o.Type == MT4Code.OP_BUY && ((o.SL > 0 && _bid <= o.SL) || (o.TP > 0 && _bid >= o.TP)))
                {
                    Close(o, o.SL > 0 && _bid <= o.SL ? "SL hit" : "TP hit");
                    changed = true;
                }
                else if (o.Type == MT4Code.OP_SELL && ((o.SL > 0 && _ask >= o.SL) || (o.TP > 0 && _ask <= o.TP)))
                {
                    Close(o, o.SL > 0 && _ask >= o.SL ? "SL hit" : "TP hit");
                    changed = true;
                }
            }
            _ordersChanged |= changed;
            return changed;
        }

        private static void Report()
        {
            double equity = _balance;
            foreach (Order o in _orders)
            {
                equity += Profit(o);
            }
            _adapter.UpdateInfo(_balance, equity, _bid, _ask);
            if (!_ordersChanged)
            {
                return;
            }
            _mutex.Lock();
            try
            {
                _adapter.ClearOrder();
                foreach (Order o in _orders)
                {
                    _adapter.AddOrder(o.Ticket, o.Type, o.Lot, o.Price, o.SL, o.TP);
                }
            }
            finally
            {
                _mutex.Unlock();
            }
            _ordersChanged = false;
            _adapter.RaiseOrderChanged();
        }
    }
}
