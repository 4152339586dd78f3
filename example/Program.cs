/*
 * Builds an AcidParser from the first two command-line arguments and prints what ParseSimple
 * returns for the third.
 */
using System;
using Acid_Library;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.WriteLine(new AcidParser(args[0], args[1]).ParseSimple(args[2]));
        }
    }
}
