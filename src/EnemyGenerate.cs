using System;
using System.IO;

/// <summary>
/// Builds idx random enemies and their HP bars. mHPBar[0] is kept for the player, so the bar for
/// enemy i is at i + 1.
/// </summary>
class EnemyGenerate
{
    string data1_1;
    int data2_1;
    int data2_2;
    int data2_3;
    int data3_1;
    int data3_2;
    int data3_3;
    Random r = new Random();

    public EnemyGenerate(int idx)
    {
        Battle.mEnemy = new Character[idx];
        Battle.mHPBar = new HPBar[Battle.mEnemy.Length + 1];
        for (int i = 0; i < idx; i++)
        {
            // Picks 1 or 2, the number of strings read from the list file. The last string read
            // becomes the enemy name.
            int nameIndex = r.Next(0, 2) + 1;
            // Picks level 1 to 4. Each level reads one more triple from the status file, so the
            // status file must hold at least four records.
            int level = r.Next(0, 4) + 1;
            string File1 = "エネミーリスト.txt";
            using (BinaryReader reader = new BinaryReader(new FileStream(File1, FileMode.Open)))
            {
                for (int j = 0; j < nameIndex; j++)
                {
                    data1_1 = reader.ReadString();
                }
            }
            string File2 = data1_1 + ".txt";
            using (BinaryReader reader = new BinaryReader(new FileStream(File2, FileMode.Open)))
            {
                // In order: image index, draw width and draw height.
                data2_1 = reader.ReadInt32();
                data2_2 = reader.ReadInt32();
                data2_3 = reader.ReadInt32();
            }
            string File3 = data1_1 + "_ステータス.txt";
            using (BinaryReader reader = new BinaryReader(new FileStream(File3, FileMode.Open)))
            {
                for (int j = 0; j < level; j++)
                {
                    data3_1 = reader.ReadInt32();
                    data3_2 = reader.ReadInt32();
                    data3_3 = reader.ReadInt32();
                }
            }
            // A single enemy is centred at x 615. Otherwise they are spaced 150 apart from x 465,
            // so index 2 sits at 765.
            if (idx == 1)
            {
                Battle.mEnemy[0] = new Character(data1_1, data2_1, level, data3_1, data3_2, data3_3, 615, 65, data2_2, data2_3, true);
                Battle.mHPBar[1] = new HPBar(615, 50, Battle.mEnemy[0].mMHP, Battle.mEnemy[0].mHP, Battle.mEnemy[0].mMMP, Battle.mEnemy[0].mMP);
            }
            else
            {
                Battle.mEnemy[i] = new Character(data1_1, data2_1, level, data3_1, data3_2, data3_3, i * 150 + 465, 65, data2_2, data2_3, true);
                Battle.mHPBar[i + 1] = new HPBar(i * 150 + 465, 50, Battle.mEnemy[i].mMHP, Battle.mEnemy[i].mHP, Battle.mEnemy[i].mMMP, Battle.mEnemy[i].mMP);
            }
        }
    }
}
