/*
 * Creates three binary data files in the working directory and echoes each one to the console.
 * Each file is written with a BinaryWriter and then reopened at the same path with a BinaryReader.
 * All of this runs in sequence inside the DataMaker constructor. Each writer's using block
 * disposes it before the matching reader opens the file, so the buffered bytes are flushed and the
 * file is no longer held open. Main only constructs DataMaker.
 */
using System;

class DataMaker
{
    public DataMaker()
    {
        string f = "勇者_ステータス.txt";
        // FileMode.Create truncates any existing file, so every run rewrites it from scratch
        // despite the .txt extension holding raw binary. Each Write(int) emits four little-endian
        // bytes.
        using (var bw = new System.IO.BinaryWriter(new System.IO.FileStream(f, System.IO.FileMode.Create)))
        {
            // Records are three ints each (12 bytes), so record n begins at byte 12*n. From one
            // record to the next the first value rises by 10, the second by 5 and the third by 2;
            // for example, the second record is 110, 105, 22.
            bw.Write(100);
            bw.Write(100);
            bw.Write(20);

            bw.Write(110);
            bw.Write(105);
            bw.Write(22);

            bw.Write(120);
            bw.Write(110);
            bw.Write(24);

            bw.Write(130);
            bw.Write(115);
            bw.Write(26);

            bw.Write(140);
            bw.Write(120);
            bw.Write(28);

            bw.Write(150);
            bw.Write(125);
            bw.Write(30);

            bw.Write(160);
            bw.Write(130);
            bw.Write(32);

            bw.Write(170);
            bw.Write(135);
            bw.Write(34);

            bw.Write(180);
            bw.Write(140);
            bw.Write(36);

            bw.Write(190);
            bw.Write(145);
            bw.Write(38);

            bw.Write(200);
            bw.Write(150);
            bw.Write(40);

            bw.Write(210);
            bw.Write(155);
            bw.Write(42);

            bw.Write(220);
            bw.Write(160);
            bw.Write(44);

            bw.Write(230);
            bw.Write(165);
            bw.Write(46);

            bw.Write(240);
            bw.Write(170);
            bw.Write(48);

            bw.Write(250);
            bw.Write(175);
            bw.Write(50);

            bw.Write(260);
            bw.Write(180);
            bw.Write(52);

            bw.Write(270);
            bw.Write(185);
            bw.Write(54);

            bw.Write(280);
            bw.Write(190);
            bw.Write(56);

            bw.Write(290);
            bw.Write(195);
            bw.Write(58);

            bw.Write(300);
            bw.Write(200);
            bw.Write(58);
        }

        // The format has no header or count, so values come back only by reading fixed-width ints
        // in exactly the order they were written.
        using (var br = new System.IO.BinaryReader(new System.IO.FileStream(f, System.IO.FileMode.Open)))
        {
            int[] status = new int[63];
            for (int i = 0; i < status.Length; i++)
            {
                status[i] = br.ReadInt32();
                Console.WriteLine("aaa[ " + i + " ] = " + status[i]);
            }
        }

        string e = "エネミーリスト.txt";
        // Write(string) stores a 7-bit-encoded length prefix followed by the UTF-8 bytes, which is
        // the layout ReadString expects.
        using (var bw = new System.IO.BinaryWriter(new System.IO.FileStream(e, System.IO.FileMode.Create)))
        {
            bw.Write("スライム");
            bw.Write("ゴキブリ");
        }

        using (var br = new System.IO.BinaryReader(new System.IO.FileStream(e, System.IO.FileMode.Open)))
        {
            // The length prefixes are what let the two names be read back separately in write
            // order, since nothing else marks where one ends.
            var word = br.ReadString();
            var word2 = br.ReadString();
            Console.WriteLine(word);
            Console.WriteLine(word2);
        }

        string d = "スライム_ステータス.txt";

        // Records here are four ints (16 bytes), so record n starts at byte 16*n. Only the first
        // and last values change between records: the first rises by 100 and the last by 5, so the
        // second record is 300, 100, 5, 10.
        using (var bw = new System.IO.BinaryWriter(new System.IO.FileStream(d, System.IO.FileMode.Create)))
        {
            bw.Write(200);
            bw.Write(100);
            bw.Write(5);
            bw.Write(5);

            bw.Write(300);
            bw.Write(100);
            bw.Write(5);
            bw.Write(10);

            bw.Write(400);
            bw.Write(100);
            bw.Write(5);
            bw.Write(15);

            bw.Write(500);
            bw.Write(100);
            bw.Write(5);
            bw.Write(20);
        }

        using (var br = new System.IO.BinaryReader(new System.IO.FileStream(d, System.IO.FileMode.Open)))
        {
            // Each ReadInt32 consumes four bytes, so these sixteen reads take exactly the 64 bytes
            // written above.
            var hp1 = br.ReadInt32();
            var mp1 = br.ReadInt32();
            var atk1 = br.ReadInt32();
            var exp1 = br.ReadInt32();
            var hp2 = br.ReadInt32();
            var mp2 = br.ReadInt32();
            var atk2 = br.ReadInt32();
            var exp2 = br.ReadInt32();
            var hp3 = br.ReadInt32();
            var mp3 = br.ReadInt32();
            var atk3 = br.ReadInt32();
            var exp3 = br.ReadInt32();
            var hp4 = br.ReadInt32();
            var mp4 = br.ReadInt32();
            var atk4 = br.ReadInt32();
            var exp4 = br.ReadInt32();
            Console.WriteLine(hp1);
            Console.WriteLine(mp1);
            Console.WriteLine(atk1);
            Console.WriteLine(exp1);
            Console.WriteLine(hp2);
            Console.WriteLine(mp2);
            Console.WriteLine(atk2);
            Console.WriteLine(exp2);
            Console.WriteLine(hp3);
            Console.WriteLine(mp3);
            Console.WriteLine(atk3);
            Console.WriteLine(exp3);
            Console.WriteLine(hp4);
            Console.WriteLine(mp4);
            Console.WriteLine(atk4);
            Console.WriteLine(exp4);
        }
    }
}

class Program
{
    static void Main()
    {
        // Constructing DataMaker performs all the file work, and the instance itself is discarded.
        new DataMaker();
    }
}
