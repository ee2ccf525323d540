/*
 * Wraps the saved list of opened ships: it looks entries up by id and adds an id only once,
 * raising NewHeroOpenedEvent just for a new one. It works on the list it is given, so additions go
 * straight into the save model. After Dispose the list reference is gone, and lookups and
 * additions throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreScripts.PlayerData.SaveModels.PlayerDatas;

namespace CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas.Other
{
    /// <summary>
    /// Коллекция открытых игроком кораблей
    /// </summary>
    public class CreatureCollectionWrapper : IDisposable
    {
        private List<CreatureCollectionItem> collection;

        /// <summary>
        /// Событие, срабатывающее при открытии корабля, которого не было в коллекции
        /// </summary>
        public event Action<int> NewHeroOpenedEvent;

        public CreatureCollectionWrapper(List<CreatureCollectionItem> collection)
        {
            this.collection = collection;
        }

        public int GetNumberOfCreaturesInCollection => this.collection.Count;

        public CreatureCollectionItem GetCreatureCollectionItem(int id)
        {
            // Returns null when no entry has this id; with duplicate ids the first one wins.
            return this.collection.FirstOrDefault(x => x.Id == id);
        }

        public void TryAddCreatureToCollection(int id)
        {
            if (this.GetCreatureCollectionItem(id) != null)
                return;

            this.collection.Add(new CreatureCollectionItem { Id = id });
            this.NewHeroOpenedEvent?.Invoke(id);
        }

        public void Dispose()
        {
            this.NewHeroOpenedEvent = null;
            this.collection = null;
        }
    }
}
