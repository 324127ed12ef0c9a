/*
 * Stand-in game server: the 7 x 7 match-three board of one table and the real-name ID check.
 * Cells are [x, y] with tile types 1..9; a column is a fixed x and tiles fall toward y = 0.
 */
using System;
using System.Collections.Generic;
using ProtocolCs;

namespace Servers
{
    public class Board
    {
        public const int Size = 7;
        public const int TypeCount = 9;
        public readonly int[,] Cells = new int[Size, Size];
        readonly Random random;

        public Board(Random random) { this.random = random; Fill(); }

        public void Fill()
        {
            for (int x = 0; x < Size; x++)
                for (int y = 0; y < Size; y++)
                    Cells[x, y] = random.Next(1, TypeCount + 1);
        }

        /// <summary>Swaps the two cells of a move (when given), clears the listed cells, lets each
        /// column fall toward y = 0 keeping its order and refills the top; returns the cleared count.</summary>
        public int Apply(sanxiao_data_info click, sanxiao_data_info target, IEnumerable<sanxiao_data_info> cleared)
        {
            if (click != null && target != null)
            {
                int t = Cells[click.PosX, click.PosY];
                Cells[click.PosX, click.PosY] = Cells[target.PosX, target.PosY];
                Cells[target.PosX, target.PosY] = t;
            }
            var holes = new HashSet<(int, int)>();
            foreach (var c in cleared)
                if (c.PosX >= 0 && c.PosX < Size && c.PosY >= 0 && c.PosY < Size) holes.Add((c.PosX, c.PosY));
            for (int x = 0; x < Size; x++)
            {
                int to = 0;
                for (int y = 0; y < Size; y++)
                    if (!holes.Contains((x, y))) Cells[x, to++] = Cells[x, y];
                for (; to < Size; to++) Cells[x, to] = random.Next(1, TypeCount + 1);
            }
            return holes.Count;
        }

        /// <summary>The board as the client reads it: entry x * 7 + y holds cell [x, y].</summary>
        public IEnumerable<sanxiao_data_info> ToList()
        {
            for (int x = 0; x < Size; x++)
                for (int y = 0; y < Size; y++)
                    yield return new sanxiao_data_info { PosX = x, PosY = y, DateType = Cells[x, y] };
        }
    }

    public static class RealName
    {
        static readonly int[] Weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };

        /// <summary>Checks an 18-character ID number (digits, birth date, check character) and gives
        /// the holder's age on the given day; -1 when the number is not valid.</summary>
        public static int Age(string id, DateTime today)
        {
            if (id == null || id.Length != 18) return -1;
            int sum = 0;
            for (int i = 0; i < 17; i++)
            {
                if (id[i] < '0' || id[i] > '9') return -1;
                sum += (id[i] - '0') * Weights[i];
            }
            if (char.ToUpperInvariant(id[17]) != "10X98765432"[sum % 11]) return -1;
            if (!DateTime.TryParseExact(id.Substring(6, 8), "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out var birth) || birth > today) return -1;
            int age = today.Year - birth.Year;
            if (today < birth.AddYears(age)) age--;
            return age;
        }
    }
}
