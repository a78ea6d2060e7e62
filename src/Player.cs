/*
 * Holds the stats and sprite of the player and of each enemy, and resolves damage for the whole
 * battle. Damage branches on Battle.PlayerTurn: on the player's turn it runs on the targeted
 * enemy, checks for a win, charges enemy MP and passes the turn; otherwise it hurts Battle.mPlayer
 * and starts the player flash. SkillList fixes each skill's damage from the player's attack.
 */
using System.Drawing;
class Character : IDraw
{
    public string mName;
    public int mResImgNum;
    public int mLV;
    public int mHP;
    public int mMHP = 100;
    public int mMP;
    public int mMMP = 100;
    public int mAtk;
    public int X;
    public int Y;

    public int Width;
    public int Height;
    public int State = 0;
    public int DefenseTurn = 0;

    public bool mDefense = false;
    /// <summary>
    /// Set when an enemy's MP fills; its next action deals 500 instead of normal damage.
    /// </summary>
    public bool mExplosion = false;
    public bool mExplosionImage = false;

    /// <summary>
    /// Multiplies the drawn size, so 0 hides the sprite.
    /// </summary>
    public int Image_S = 1;

    public Character(string name, int imgnum, int lv, int mhp, int mmp, int matk, int x, int y, int width, int height, bool enemy)
    {
        mName = name;
        mResImgNum = imgnum;
        mLV = lv;
        mMHP = mHP = mhp;
        mMMP = mMP = mmp;
        mAtk = matk;
        X = x;
        Y = y;
        Width = width;
        Height = height;

        if (enemy)
        {
            // Enemies start with empty MP, and player hits fill it.
            mMP = 0;
        }
    }

    public void Damage(int _damage)
    {
        if (Battle.PlayerTurn)
        {
            mHP -= _damage;
            if (mHP <= 0)
            {
                mHP = 0;
                bool result = true;

                // The player wins only when every enemy has zero HP.
                for(int i=0; i<Battle.mEnemy.Length; i++)
                {
                    if (Battle.mEnemy[i].mHP > 0)
                    {
                        result = false;
                    }
                }

                if (result)
                {
                    Result.Win = true;
                    TimerProgram.mReturnTitle = true;
                }
            }
            // Each hit adds 15 MP to the target, capped at the max: with a max of 40, three hits
            // give 15, 30 and 40.
            if (mMP < mMMP)
            {
                mMP += 15;
                if (mMP > mMMP)
                {
                    mMP = mMMP;
                }
            }

            Battle.mHPBar[0].BarHPupdate(Battle.mPlayer.mHP, Battle.mPlayer.mMP);

            for(int i = 0; i < Battle.mEnemy.Length; i++)
            {
                Battle.mHPBar[i + 1].BarHPupdate(Battle.mEnemy[i].mHP, Battle.mEnemy[i].mMP);

                // The bar was updated first, so it shows full MP while the charge resets to 0 and
                // arms the explosion.
                if (Battle.mEnemy[i].mMP == Battle.mEnemy[i].mMMP)
                {
                    Battle.mEnemy[i].mExplosion = true;
                    Battle.mEnemy[i].mMP = 0;
                }
            }

            if (!Result.Win && !Result.Lose)
            {
                Battle.PlayerTurn = false;
            }
        }
        else
        {
            if (!mDefense)
            {
                mHP -= _damage;
            }
            else
            {
                // Integer halving turns 7 damage into 3. The second defended hit ends the defense.
                mHP -= _damage / 2;
                DefenseTurn++;
                if (DefenseTurn == 2)
                {
                    mDefense = false;
                    DefenseTurn = 0;
                }
            }

            if(Battle.mPlayer.mHP <= 0)
            {
                Battle.mPlayer.mHP = 0;
                Result.Lose = true;
                TimerProgram.mReturnTitle = true;
            }

            // A miss of 0 gives no MP; any other hit gives 5.
            if (Battle.mPlayer.mMP < Battle.mPlayer.mMMP && _damage != 0)
            {
                Battle.mPlayer.mMP += 5;
                if (Battle.mPlayer.mMP > Battle.mPlayer.mMMP)
                {
                    Battle.mPlayer.mMP = Battle.mPlayer.mMMP;
                }
            }

            TimerProgram.mPlayerFlashNumber = 0;
            TimerProgram.tm_PlayerFlash = -1;

            Battle.mHPBar[0].BarHPupdate(Battle.mPlayer.mHP, Battle.mPlayer.mMP);
            // Only enemy 0's bar is refreshed in this branch.
            Battle.mHPBar[1].BarHPupdate(Battle.mEnemy[0].mHP, Battle.mEnemy[0].mMP);
        }
    }

    public void draw(Graphics g)
    {
        if (!Program.TitleScene)
        {
            g.DrawImage(Resource.CharaBM[mResImgNum], X, Y, Width * Image_S, Height * Image_S);
            if (mExplosionImage)
            {
                g.DrawImage(Resource.bm[1], X - 500, Y - 200, 800, 700);
            }
        }
    }
}

class Skill
{
    public string Name;
    public float Rate;
    public int PullMP;

    public Skill(string name, float rate, int pullmp)
    {
        Name = name;
        Rate = rate;
        PullMP = pullmp;
    }
}

class SkillList
{
    /// <summary>
    /// Damage values are computed once, on first use of SkillList, so Battle.mPlayer must already
    /// exist and later attack changes are not picked up. Example: attack 10 gives 15, 20 and 100
    /// for costs 7, 15 and 50.
    /// </summary>
    public static Skill[] SkillNumberList = { new Skill("グーパンチ", Battle.mPlayer.mAtk * 1.5F, 7), new Skill("チョーキック", Battle.mPlayer.mAtk * 2, 15), new Skill("必殺 シャキンシャキン", Battle.mPlayer.mAtk * 10, 50) };
}
