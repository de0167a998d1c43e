/*
 * Answers every call with an already completed Task, so callers that await it never actually wait.
 */
using PeltaRo.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PeltaRo.Services
{
    /// <summary>
    /// IDataStore kept in memory for the life of the app; it starts empty.
    /// </summary>
    public class MockDataStore : IDataStore<Item>
    {
        readonly List<Item> items = new List<Item>();

        public Task<bool> AddItemAsync(Item item)
        {
            // No Id check is made, so an Id can appear twice; get and update then use the first
            // entry with it.
            items.Add(item);
            return Task.FromResult(true);
        }

        public Task<bool> UpdateItemAsync(Item item)
        {
            // Matched by Id; when no entry has that Id, false is returned and nothing is added.
            var oldItem = items.FirstOrDefault(arg => arg.Id == item.Id);
            if (oldItem == null)
                return Task.FromResult(false);
            // Replaced at the same position, so the order of the list is kept.
            items[items.IndexOf(oldItem)] = item;
            return Task.FromResult(true);
        }

        public Task<bool> DeleteItemAsync(string id)
        {
            // Removes every entry with the Id and returns true if at least one was removed.
            return Task.FromResult(items.RemoveAll(arg => arg.Id == id) > 0);
        }

        public Task<Item> GetItemAsync(string id)
        {
            return Task.FromResult(items.FirstOrDefault(s => s.Id == id));
        }

        public Task<IEnumerable<Item>> GetItemsAsync(bool forceRefresh = false)
        {
            // A copy of the list, so later adds and removes don't change what a caller holds; the
            // Item objects themselves are shared. forceRefresh is ignored.
            return Task.FromResult(items.ToList().AsEnumerable());
        }
    }
}
