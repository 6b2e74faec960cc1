// Stand-in for the app's backend: its database. An in-memory store of tables (lists of JSON rows)
// seeded from the embedded data/*.json files, plus the login sessions and stored files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace Server
{
	public class Store
	{
		// Table name -> rows. Each data/*.json file is an object {"table": [rows...]}; files are read in name
		// order and rows of a table named in several files are joined.
		public readonly Dictionary<string, List<JsonObject>> Tables = new Dictionary<string, List<JsonObject>>();
		// Session id (JSESSIONID cookie value) -> person id.
		public readonly Dictionary<string, long> Sessions = new Dictionary<string, long>();
		// Files stored by uploads, by path without leading '/' (served before the placeholder picture).
		public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

		public static Store Seeded()
		{
			var store = new Store();
			var asm = typeof(Store).Assembly;
			foreach (var name in asm.GetManifestResourceNames().Where(n => n.StartsWith("data/")).OrderBy(n => n, StringComparer.Ordinal))
			{
				using var reader = new StreamReader(asm.GetManifestResourceStream(name));
				foreach (var table in JsonNode.Parse(reader.ReadToEnd()).AsObject())
					store.Rows(table.Key).AddRange(table.Value.AsArray().Select(r => r.DeepClone().AsObject()));
			}
			return store;
		}

		public List<JsonObject> Rows(string table)
		{
			if (!Tables.TryGetValue(table, out var rows))
				Tables[table] = rows = new List<JsonObject>();
			return rows;
		}

		// Now as the app's times are: Java milliseconds since 1970 (UTC). A player or test whose time is
		// simulated may set Clock, so that durations the server measures (practice) follow that time.
		public Func<long> Clock = () => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		public long Now => Clock();

		public JsonObject Find(string table, long? id) => Rows(table).FirstOrDefault(r => r.Long("id") == id);

		// Adds a row, giving it the next free "id" when it has none.
		public JsonObject Add(string table, JsonObject row)
		{
			var rows = Rows(table);
			if (row["id"] == null)
				row["id"] = rows.Select(r => r.Long("id") ?? 0).DefaultIfEmpty(0).Max() + 1;
			rows.Add(row);
			return row;
		}
	}

	// Field reads that accept numbers and numeric strings alike.
	public static class Row
	{
		public static string Str(this JsonObject row, string key) => row[key]?.ToString();

		public static long? Long(this JsonObject row, string key) => ToLong(row.Str(key));

		public static long? ToLong(string s) =>
			long.TryParse(s, out var l) ? l : double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? (long)d : null;

		// A new row with copies of the given keys that the row holds.
		public static JsonObject Pick(this JsonObject row, params string[] keys)
		{
			var copy = new JsonObject();
			foreach (var k in keys)
				if (row.TryGetPropertyValue(k, out var v))
					copy[k] = v?.DeepClone();
			return copy;
		}

		// A copy without the given keys (e.g. a person without its password).
		public static JsonObject Without(this JsonObject row, params string[] keys)
		{
			var copy = row.DeepClone().AsObject();
			foreach (var k in keys)
				copy.Remove(k);
			return copy;
		}
	}
}
