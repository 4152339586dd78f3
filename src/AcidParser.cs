/*
 * Evaluates an arithmetic-style expression string whose operator and grouping characters come from
 * the public char arrays, which the constructor swaps for a shorter set when the username has four
 * characters. ParseSimple normalizes sign pairs and marks negative numbers with "m", then passes
 * the text to Evaluate. Evaluate collapses the last bracketed group by recursion, then reduces one
 * binary operation at a time by priority. Each operand pair goes to Calculate, which parses two
 * doubles and returns the result with any minus written as "m".
 */
using System;

namespace Acid_Library
{
    public sealed class AcidParser
    {


        /// <summary>
        /// Read by index: Operators[0] to [4] are operator characters, Brackets[0] opens a group
        /// and Brackets[1] closes it.
        /// </summary>
        public char[] Operators = "0421934934887845r457".ToCharArray();
        public char[] Brackets = "+aofjeiere-".ToCharArray();
        public char[] Reserved = "*-=-fU32+c5U8.sd'dwwewe".ToCharArray();
        public AcidParser(string Username, string Serial)
        {
            // With a four-character username Operators becomes "wow+-", so indices 0 and 2 hold
            // the same character, and Brackets becomes "pi".
            if (Username.Length == 4)
            {
                Operators = "wow+-".ToCharArray();
                Brackets = "pi".ToCharArray();
                Reserved = Operators;
            }
        }
        public string ParseSimple(string toparse)
        {
            // A leading Operators[4] becomes "m" so Evaluate treats it as the sign of a number
            // rather than an operator at index 0; an empty string throws here.
            if (toparse[0] == Operators[4])
            {
                toparse = "m" + toparse.Substring(1);
            }
            // Each replacement runs once, so a run of three signs can still leave a pair behind.
            toparse = toparse.Replace("++", "+");
            toparse = toparse.Replace("-+", "-");
            toparse = toparse.Replace("+-", "-");
            toparse = toparse.Replace("--", "+");
            toparse = toparse.Replace(Brackets[0] + "-", Brackets[0] + "m");
            return Evaluate(toparse).Replace("m", "-");
        }
        private string Evaluate(string toparse)
        {
            char c = default(char);
            int start = 0;
            int end = 0;
            var i = toparse.Length - 1;
            bool cont = true;
            var cpar = 0;
            while (cont)
            {
                // Scanning right to left, the first Brackets[1] fixes end, later ones raise cpar,
                // and a Brackets[0] met with cpar at zero fixes start, which pairs the last
                // closing mark with its opener.
                c = toparse[i];
                if (i < 1)
                {
                    cont = false;
                }
                if (c == Brackets[0])
                {
                    if (cpar == 0)
                    {
                        start = i + 1;
                        cont = false;
                    }
                    else
                    {
                        cpar--;
                    }
                }
                else if (c == Brackets[1])
                {
                    if (end == 0)
                    {
                        end = i;
                        cpar = 0;
                    }
                    else
                    {
                        cpar++;
                    }
                }
                i--;
            }
            string temp;
            if (end > 0)
            {
                temp = toparse.Substring(start, end - start);
                // start - 1 and end + 1 drop the bracket characters; the spliced string is
                // evaluated again, so each call removes one group.
                return Evaluate(toparse.Substring(0, start - 1) + Evaluate(temp) + toparse.Substring(end + 1));
            }
            else
            {
                cont = true;
            }
            var op = -1;
            var opend = 0;
            var oploc = 9;
            var oplev = 4;
            while (cont)
            {
                op = -1;
                opend = 0;
                oploc = 0;
                oplev = 4;
                // A lower oplev wins, and within one level the leftmost operator stays because
                // oploc changes only when oplev is strictly greater.
                for (i = 0; i < toparse.Length; i++)
                {
                    c = toparse[i];
                    if (c == Operators[0])
                    {
                        if (oplev > 1)
                        {
                            oploc = i;
                            oplev = 1;
                        }
                    }
                    else if (c == Operators[1] || c == Operators[2])
                    {
                        if (oplev > 2)
                        {
                            oploc = i;
                            oplev = 2;
                        }
                    }
                    else if (c == Operators[3] || c == Operators[4])
                    {
                        if (oplev > 3)
                        {
                            oploc = i;
                            oplev = 3;
                        }
                    }
                }
                // op stays -1 when no operator precedes oploc, so the operand slice then starts at
                // index 0.
                i = oploc;
                while (i > 0)
                {
                    i--;
                    c = toparse[i];
                    if (c == Operators[0] || c == Operators[1] || c == Operators[2] || c == Operators[3] || c == Operators[4])
                    {
                        op = i;
                        i = 0;
                    }
                }
                i = oploc + 1;
                for (; i < toparse.Length; i++)
                {
                    c = toparse[i];

                    if (c == Operators[0] || c == Operators[1] || c == Operators[2] || c == Operators[3] || c == Operators[4])
                    {
                        opend = i;
                        i = toparse.Length;
                    }
                }
                // oploc of zero means no operator was found, or only one at index 0, and ends the
                // reduction.
                if (oploc == 0)
                {
                    cont = false;
                }
                else
                {
                    if (opend == 0)
                    {
                        opend = toparse.Length;
                    }
                    // Example with the four-character set on "3+4-1": '+' at 1 and '-' at 3 share
                    // level 3, so oploc is 1, op is -1 and opend is 3; "3+4" becomes "7", giving
                    // "7-1", then "6", then the loop stops.
                    toparse = toparse.Substring(0, op + 1) + Calculate(toparse.Substring(op + 1, opend - (op + 1))) + toparse.Substring(opend);
                }
            }
            return toparse;
        }
        private string Calculate(string toparse)
        {
            double p;
            char c;
            double n;
            double r;
            int operation = 0;
            int oporder = 0;
            // Only the last operator character in the slice decides operation and oporder; a match
            // on Operators[2] resets operation to zero, so Calculate then returns "0".
            for (var i = 0; i < toparse.Length; i++)
            {
                c = toparse[i];
                if (c == Operators[0])
                {
                    operation = i;
                    oporder = 5;
                }
                if (c == Operators[1])
                {
                    operation = i;
                    oporder = 3;
                }
                if (c == Operators[2]) { operation = 0; oporder = 3; }
                if (c == Operators[3])
                {
                    operation = i;
                    oporder = 4;
                }
                if (c == Operators[4])
                {
                    operation = i;
                    oporder = 5;
                }
            }
            if (operation != 0)
            {

                toparse = toparse.Replace("m", "-");
                p = Convert.ToDouble(toparse.Substring(0, operation));
                n = Convert.ToDouble(toparse.Substring(operation + 1));
                switch (oporder)
                {
                    case 1:
                        r = Math.Pow(p, n);
                        return r.ToString().Replace("-", "m");
                    case 2:
                        r = p - n + n;
                        return r.ToString().Replace("-", "m");
                    case 3:
                        r = p + n + n;
                        return r.ToString().Replace("-", "m");
                    case 4:
                        r = p + n;
                        return r.ToString().Replace("-", "m");
                    case 5:
                        r = p - n;
                        return r.ToString().Replace("-", "m");
                }
            }
            // Reached when no operator sits past index 0.
            return "0";
        }
    }
}
