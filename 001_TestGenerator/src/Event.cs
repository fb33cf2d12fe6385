/*
 * Holds an event's id and description, both fixed at construction, and orders events by their id
 * alone, so sorting a list of them follows the ids.
 */
using System;
using System.Globalization;

namespace TestGenerator {
  class Event: IComparable<Event> {
    #region Fields

    private string idValue;
    private string descriptionValue;

    #endregion

    #region Properties

    public string Id { get { return idValue; } }

    public string Description { get { return descriptionValue; } }

    #endregion

    #region Com/structors

    public Event(string id, string description) {
      this.idValue = id;
      this.descriptionValue = description;
    }

    #endregion

    #region IComparable<Event> Members

    public int CompareTo(Event other) {
      // The comparison is case-sensitive and uses the invariant culture, so the order is the same
      // under every user locale; a null other throws when its Id is read.
      return String.Compare(this.Id, other.Id, false, CultureInfo.InvariantCulture);
    }

    #endregion
  } // class Event
} // nsTestGenerator
