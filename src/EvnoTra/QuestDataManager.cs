/*
 * Advances the quest cooldown timers that UIQuestListItem compares against each quest's
 * QuestRefreshTimer.
 */
using UnityEngine;

namespace EvnoTra
{
    public class QuestDataManager : Singleton<QuestDataManager>
    {
        public string[] SkillNames;
        public QuestData[] QuestDataObjects;

        /// <summary>
        /// Adds the idle seconds to every quest, locked or not.
        /// </summary>
        public void CalculateIdleTimeGain(float SecondsIdle)
        {
            foreach (var questData in QuestDataObjects)
            {
                questData.QuestCurrentTimer += SecondsIdle;
            }
        }

        /// <summary>
        /// Unlike the idle gain, this one skips quests that are not yet unlocked.
        /// </summary>
        public void AddTime(float time)
        {
            foreach (var quest in QuestDataObjects)
            {
                if (quest.Unlocked == false)
                    continue;

                quest.QuestCurrentTimer += time;
            }
        }
    }
}
