/// <summary>
/// Turns Up, Down and Enter into moves through three battle menu layers: the four-command main
/// menu, the skill list and target selection. MessageLog's static flags say which layer is open and
/// which command is marked, while the indexes and cursor heights live on Battle.mMessageLog. Enter
/// on a target calls damageEnemy, which starts the animations TimerProgram drives; a mSkillIdx of
/// -1 marks a plain attack rather than a skill. Each handler ends by setting its cursor back to the
/// arrow, so a cursor the timer has blinked off shows again at once.
/// </summary>
class KeyAction
{
    /// <summary>
    /// Battle.mEnemy index of the last target; TimerProgram uses it to pick which enemy acts,
    /// lunges and flashes.
    /// </summary>
    public static int EnemyArrayNumber = 0;

    /// <summary>
    /// Pays mpCost and deals damage to the target. It also arms the attack and flash animations:
    /// tm_PlayerAttack = 1 makes the next tick move the player, and tm_EnemyFlash = -1 delays the
    /// enemy flash by two ticks.
    /// </summary>
    void damageEnemy(float damage, int mpCost)
    {
        // mEnemyIdx counts living enemies only, and enemyidx maps it to an array slot. Example:
        // with enemy 0 dead, enemyidx is {1, 2}, so mEnemyIdx 0 selects slot 1.
        EnemyArrayNumber = Battle.mMessageLog.enemyidx[Battle.mMessageLog.mEnemyIdx];
        Battle.mPlayer.mMP -= mpCost;
        // PlayerTurn is still true here, so Damage takes its player-attack branch and passes the
        // turn to the enemy. The cast truncates, so 10.5 deals 10.
        Battle.mEnemy[EnemyArrayNumber].Damage((int)damage);
        Battle.PlayerAttack = true;
        TimerProgram.mMarkAnime = false;
        TimerProgram.mEnemyFlashNumber = 0;
        TimerProgram.tm_PlayerAttack = 1;
        TimerProgram.tm_EnemyFlash = -1;
        MessageLog.mEnemyChoice = false;
        MessageLog.mSkillChoice = false;
    }

    public void EnterAct()
    {
        if (MessageLog.mEnemyChoice)
        {
            if (Battle.mMessageLog.mSkillIdx == -1)
            {
                damageEnemy(Battle.mPlayer.mAtk, 0);
                // A plain attack costs nothing; resetting to 0 opens the skill list on its first
                // row next time.
                Battle.mMessageLog.mSkillIdx = 0;
            }
            else
            {
                damageEnemy(SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx].Rate, SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx].PullMP);
            }

            MessageLog.mMark_Y = 393;
            Battle.mMessageLog.mMark_EnemyChoice_Y = 393;
            MessageLog.mAttack = true;
            MessageLog.mSkill = false;
            MessageLog.mMark_EnemyChoice = "▶";
        }
        else if (MessageLog.mSkillChoice)
        {
            // Rows 0 to 2 are skills and row 3 closes the list. A skill opens target selection
            // only if MP covers its cost; with 10 MP, a cost of 15 leaves the list open and
            // nothing happens.
            for (int i = 0; i < 3; i++)
            {
                if (Battle.mMessageLog.mSkillIdx == i && Battle.mPlayer.mMP >= SkillList.SkillNumberList[i].PullMP)
                {
                    Battle.mMessageLog.mEnemyIdx = 0;
                    MessageLog.mEnemyChoice = true;
                }
                else if (Battle.mMessageLog.mSkillIdx == 3)
                {
                    MessageLog.mSkillChoice = false;
                }
            }
            MessageLog.mMark_SkillChoice = "▶";
        }
        else if (!MessageLog.mSkillChoice && !MessageLog.mEnemyChoice)
        {
            if (MessageLog.mAttack)
            {
                MessageLog.mEnemyChoice = true;
                Battle.mMessageLog.mEnemyIdx = 0;
                // -1 tells the later Enter on a target that this is a plain attack.
                Battle.mMessageLog.mSkillIdx = -1;
            }
            else if (MessageLog.mSkill)
            {
                Battle.mMessageLog.mMark_SkillChoice_Y = 293;
                MessageLog.mSkillChoice = true;
                Battle.mMessageLog.mSkillIdx = 0;
            }
            else if (MessageLog.mDefense)
            {
                // If the last target is dead, the first living enemy becomes the actor; otherwise
                // the enemy turn would find a dead enemy and hand the turn straight back.
                if (Battle.mEnemy[EnemyArrayNumber].mHP == 0)
                {
                    Battle.mMessageLog.mEnemyIdx = 0;
                    EnemyArrayNumber = Battle.mMessageLog.enemyidx[Battle.mMessageLog.mEnemyIdx];
                }
                MessageLog.mMark_Y = 393;
                MessageLog.mDefense = false;
                MessageLog.mAttack = true;
                // Defending halves the next two hits taken, as counted in Character.Damage.
                Battle.mPlayer.mDefense = true;
                TimerProgram.mMarkAnime = false;
                // Ending the player turn lets tm_EnemyAction start counting.
                Battle.PlayerTurn = false;
            }
            else if (MessageLog.mEscape)
            {
                // Escape only sets flags. The timer performs the return once tm_ReturnTitle reaches
                // 30.
                Result.Escape = true;
                TimerProgram.mReturnTitle = true;
            }

            MessageLog.mMark = "▶";
        }
    }

    public void UpAct()
    {
        if (MessageLog.mEnemyChoice)
        {
            if (Battle.mMessageLog.mEnemyIdx > 0)
            {
                Battle.mMessageLog.mEnemyIdx--;
                // Rows are 30 apart: index 1 puts the cursor at 423, beside the name drawn at 420.
                Battle.mMessageLog.mMark_EnemyChoice_Y = Battle.mMessageLog.mEnemyIdx * 30 + 393;
            }

            MessageLog.mMark_EnemyChoice = "▶";
        }
        else if(MessageLog.mSkillChoice)
        {
            if (Battle.mMessageLog.mSkillIdx > 0)
            {
                Battle.mMessageLog.mSkillIdx--;
                Battle.mMessageLog.mMark_SkillChoice_Y = Battle.mMessageLog.mSkillIdx * 30 + 293;
            }
            MessageLog.mMark_SkillChoice = "▶";
        }
        else if (!MessageLog.mSkillChoice && !MessageLog.mEnemyChoice)
        {
            // The main menu order is attack, skill, defense, escape; on attack no branch matches,
            // so Up does nothing.
            if (MessageLog.mSkill)
            {
                MessageLog.mSkill = false;
                MessageLog.mAttack = true;
                MessageLog.mMark_Y -= 30;
            }
            else if (MessageLog.mDefense)
            {
                MessageLog.mDefense = false;
                MessageLog.mSkill = true;
                MessageLog.mMark_Y -= 30;
            }
            else if (MessageLog.mEscape)
            {
                MessageLog.mEscape = false;
                MessageLog.mDefense = true; 
                MessageLog.mMark_Y -= 30;
            }

            MessageLog.mMark = "▶";
        }
    }

    public void DownAct()
    {
        if (MessageLog.mEnemyChoice)
        {
            if (Battle.mMessageLog.mEnemyIdx < Battle.mMessageLog.enemyidx.Count - 1)
            {
                Battle.mMessageLog.mEnemyIdx++;
                Battle.mMessageLog.mMark_EnemyChoice_Y = Battle.mMessageLog.mEnemyIdx * 30 + 393;
            }

            MessageLog.mMark_EnemyChoice = "▶";
        }
        else if (MessageLog.mSkillChoice)
        {
            // The bound is 3, not 2, so the cursor can reach the quit row at y 383.
            if (Battle.mMessageLog.mSkillIdx < 3)
            {
                Battle.mMessageLog.mSkillIdx++;
                Battle.mMessageLog.mMark_SkillChoice_Y = Battle.mMessageLog.mSkillIdx * 30 + 293;
            }
            MessageLog.mMark_SkillChoice = "▶";
        }
        else if (!MessageLog.mSkillChoice && !MessageLog.mEnemyChoice)
        {
            if (MessageLog.mAttack)
            {
                MessageLog.mAttack = false;
                MessageLog.mSkill = true;
                MessageLog.mMark_Y += 30;
            }
            else if (MessageLog.mSkill)
            {
                MessageLog.mSkill = false;
                MessageLog.mDefense = true;
                MessageLog.mMark_Y += 30;
            }
            else if (MessageLog.mDefense)
            {
                MessageLog.mDefense = false;
                MessageLog.mEscape = true;
                MessageLog.mMark_Y += 30;
            }

            MessageLog.mMark = "▶";
        }
    }
}
