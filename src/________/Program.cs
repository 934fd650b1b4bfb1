using System;

class bbbb
{
    public bbbb()
    {
        string f = "勇者_ステータス.txt";
        using (var bw = new System.IO.BinaryWriter(new System.IO.FileStream(f, System.IO.FileMode.Create)))
        {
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

        using (var br = new System.IO.BinaryReader(new System.IO.FileStream(f, System.IO.FileMode.Open)))
        {
            int[] aaa = new int[63];
            for (int i = 0; i < aaa.Length; i++)
            {
                aaa[i] = br.ReadInt32();
                Console.WriteLine("aaa[ " + i + " ] = " + aaa[i]);
            }
        }

        string e = "エネミーリスト.txt";
        using (var bw = new System.IO.BinaryWriter(new System.IO.FileStream(e, System.IO.FileMode.Create)))
        {
            bw.Write("スライム");
            bw.Write("ゴキブリ");
        }

        using (var br = new System.IO.BinaryReader(new System.IO.FileStream(e, System.IO.FileMode.Open)))
        {
            var word = br.ReadString();
            var word2 = br.ReadString();
            Console.WriteLine(word);
            Console.WriteLine(word2);
        }

        string d = "スライム_ステータス.txt";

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
            var a1 = br.ReadInt32();
            var a2 = br.ReadInt32();
            var a3 = br.ReadInt32();
            var a4 = br.ReadInt32();
            var a5 = br.ReadInt32();
            var a6 = br.ReadInt32();
            var a7 = br.ReadInt32();
            var a8 = br.ReadInt32();
            var a9 = br.ReadInt32();
            var a10 = br.ReadInt32();
            var a11 = br.ReadInt32();
            var a12 = br.ReadInt32();
            var a13 = br.ReadInt32();
            var a14 = br.ReadInt32();
            var a15 = br.ReadInt32();
            var a16 = br.ReadInt32();
            Console.WriteLine(a1);
            Console.WriteLine(a2);
            Console.WriteLine(a3);
            Console.WriteLine(a4);
            Console.WriteLine(a5);
            Console.WriteLine(a6);
            Console.WriteLine(a7);
            Console.WriteLine(a8);
            Console.WriteLine(a9);
            Console.WriteLine(a10);
            Console.WriteLine(a11);
            Console.WriteLine(a12);
            Console.WriteLine(a13);
            Console.WriteLine(a14);
            Console.WriteLine(a15);
            Console.WriteLine(a16);
        }
    }
}

class Program
{
    static void Main()
    {
        new bbbb();
    }
}
