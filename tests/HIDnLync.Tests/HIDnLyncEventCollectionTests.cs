/*
 * Checks both Sort overloads of HIDnLyncEventCollection on three events added out of order:
 * sorting by a key in a ListSortDirection, both ways, and sorting by a key with a comparer.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Xunit;

namespace HIDnLync.Tests
{
    public class HIDnLyncEventCollectionTests
    {
        private static HIDnLyncEventCollection Events()
        {
            HIDnLyncEventCollection events = new HIDnLyncEventCollection();
            events.Add(new HIDnLyncEvent { Name = "b", Occurred = new DateTime(2020, 1, 2), State = "" });
            events.Add(new HIDnLyncEvent { Name = "C", Occurred = new DateTime(2020, 1, 3), State = "" });
            events.Add(new HIDnLyncEvent { Name = "a", Occurred = new DateTime(2020, 1, 1), State = "" });
            return events;
        }

        [Fact]
        public void SortsByKeyInEitherDirection()
        {
            HIDnLyncEventCollection events = Events();

            events.Sort(e => e.Occurred, ListSortDirection.Ascending);
            Assert.Equal(new[] { "a", "b", "C" }, events.Select(e => e.Name));

            events.Sort(e => e.Occurred, ListSortDirection.Descending);
            Assert.Equal(new[] { "C", "b", "a" }, events.Select(e => e.Name));
        }

        [Fact]
        public void SortsByKeyWithComparer()
        {
            HIDnLyncEventCollection events = Events();

            // Ordinal comparison puts uppercase letters before lowercase, so "C" sorts ahead of
            // "a" and "b"; a case-insensitive comparer would give a, b, C instead, the same order
            // as the dates.
            events.Sort(e => e.Name, StringComparer.Ordinal);

            Assert.Equal(new[] { "C", "a", "b" }, events.Select(e => e.Name));
        }
    }
}
