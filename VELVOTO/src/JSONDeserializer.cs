/*
 * Wraps the JsonFx reader and writer for typed conversion in both directions, and finds a key
 * anywhere in a JSON object. FindInJSON parses the text into a dictionary and, given a name,
 * Search walks it depth-first and returns the first matching value.
 */
using System.Collections.Generic;
using JsonFx.Json;

public class JSONDeserializer {

    public static string Set<T>(T json_obj) {
        return JsonWriter.Serialize(json_obj);
    }

    public static T Get<T>(string json_data) {
        return JsonReader.Deserialize<T>(json_data);
    }

    //Utilities
    public static object FindInJSON(string json_data) {
        return FindInJSON(json_data, null);
    }

    public static object FindInJSON(string json_data, string searchTargetName) {
        var result = JsonReader.Deserialize<Dictionary<string, object>>(json_data);

        // A null or empty name returns the whole parsed dictionary.
        if (searchTargetName == string.Empty || searchTargetName == null)
            return result;

        return Search(result, searchTargetName);
    } 

    static object Search(Dictionary<string, object> searchObject, string searchTargetName) {

        // A key at the current level is taken before any nested object is searched.
        if (searchObject.ContainsKey(searchTargetName))
            return searchObject[searchTargetName];

        foreach (object value in searchObject.Values) {
            var nestedObject = value as Dictionary<string, object>;
            if (nestedObject != null) {
                var found = Search(nestedObject, searchTargetName);
                // A nested key that holds null is treated as not found, and the search moves on.
                if (found != null)
                    return found;
            }

            // Arrays are searched only when they were deserialized as dictionary arrays; other
            // value types are skipped.
            var searchSubjects = value as Dictionary<string, object>[];
            if (searchSubjects != null) {
                foreach (var searchSubject in searchSubjects) {
                    var found = Search(searchSubject, searchTargetName);
                    if (found != null)
                        return found;
                }
            }
        }

        return null;
    } 

    public static string GenerateJSON(object input) {
        return JsonWriter.Serialize(input);    
    }
}
