/*
 * Logging entry points whose bodies are all empty, so calls here produce no output.
 */
using UnityEngine;

public static class DEBUG {

    public static void LOG(string message) {

    }

    public static void WARNING(string message) {
        
    }

    public static void ERROR(string message) {
        
    }

    public static void LOG_VECTOR(string name, Vector3 vec) {

    }

}
