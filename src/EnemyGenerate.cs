/*
 * Creates the battle's enemies by reading three binary files per enemy and writing each Character
 * and its HP bar straight into Battle's static arrays. A random index picks a stored name, that
 * name picks the sprite and stat files, and a random level picks which stat record is kept. A
 * missing file throws when opened with FileMode.Open.
 */
using System;
using System.IO;

/// <summary>
/// Builds enemyCount random enemies and their HP bars. mHPBar[0] is kept for the player, so the
/// bar for enemy i is at i + 1.
/// </summary>
class EnemyGenerate
{
    /// <summary>
    /// Scratch values for the enemy being built; each loop pass overwrites them.
    /// </summary>
    string enemyName;
    int imageNumber;
    int drawWidth;
    int drawHeight;
    int maxHP;
    int maxMP;
    int attack;
    Random r = new Random();

    public EnemyGenerate(int enemyCount)
    {
        Battle.mEnemy = new Character[enemyCount];
        Battle.mHPBar = new HPBar[Battle.mEnemy.Length + 1];
        for (int i = 0; i < enemyCount; i++)
        {
            // nameIndex is 1 or 2 and level is 1 to 4. ReadString runs nameIndex times and only
            // the last result is kept, so 2 yields the second stored name.
            int nameIndex = r.Next(0, 2) + 1;
            int level = r.Next(0, 4) + 1;
            using (BinaryReader reader = new BinaryReader(new FileStream("エネミーリスト.txt", FileMode.Open)))
            {
                for (int j = 0; j < nameIndex; j++)
                {
                    enemyName = reader.ReadString();
                }
            }
            using (BinaryReader reader = new BinaryReader(new FileStream(enemyName + ".txt", FileMode.Open)))
            {
                imageNumber = reader.ReadInt32();
                drawWidth = reader.ReadInt32();
                drawHeight = reader.ReadInt32();
            }
            using (BinaryReader reader = new BinaryReader(new FileStream(enemyName + "_ステータス.txt", FileMode.Open)))
            {
                // Each level step reads one HP, MP, attack triple and keeps the last, so level 3
                // uses the third record.
                for (int j = 0; j < level; j++)
                {
                    maxHP = reader.ReadInt32();
                    maxMP = reader.ReadInt32();
                    attack = reader.ReadInt32();
                }
            }
            // Enemies sit 150 apart from x 465, so three enemies land at 465, 615 and 765; a lone
            // enemy takes the middle spot, 615.
            if (enemyCount == 1)
            {
                Battle.mEnemy[0] = new Character(enemyName, imageNumber, level, maxHP, maxMP, attack, 615, 65, drawWidth, drawHeight, true);
                Battle.mHPBar[1] = new HPBar(615, 50, Battle.mEnemy[0].mMHP, Battle.mEnemy[0].mHP, Battle.mEnemy[0].mMMP, Battle.mEnemy[0].mMP);
            }
            else
            {
                Battle.mEnemy[i] = new Character(enemyName, imageNumber, level, maxHP, maxMP, attack, i * 150 + 465, 65, drawWidth, drawHeight, true);
                Battle.mHPBar[i + 1] = new HPBar(i * 150 + 465, 50, Battle.mEnemy[i].mMHP, Battle.mEnemy[i].mHP, Battle.mEnemy[i].mMMP, Battle.mEnemy[i].mMP);
            }
        }
    }
}
