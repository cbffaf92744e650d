using System;
using System.Collections.Generic;

namespace connex
{
	// the bookings service's JSON: a request (command "all", ...) and its reply, the candidate's diary
	public class Availability
	{
		public string command;
		public string candidate_guid;
		public string username;
		public string password;
		public string agency_guid;
		public List<Event> Events;
	}

	// a booking (Subject set) or the candidate's availability (DayState "AM - ...", "PM - ...", "NOT - ...")
	public class Event
	{
		public string Subject;
		public string DayState;
		public DateTime StartDateTime;
		public DateTime EndDateTime;
		public string Description;
		public string Location;
	}
}
