/*
 * Holds a fixed table of plant ids and names, looked up by id. Array.Find returns the first match,
 * or for an unknown id a default PlantStruct with id 0 and a null name.
 */
using System;

public struct PlantStruct
{
    public int id;
    public string plantName;
}

public static class PlantStructManager
{
    // 植物表
    private static readonly PlantStruct[] plantStructs =
    {
        new PlantStruct { id = 0, plantName = "豌豆射手" },
        new PlantStruct { id = 1, plantName = "向日葵" },
        new PlantStruct { id = 2, plantName = "坚果" },
        new PlantStruct { id = 3, plantName = "仇笙玉" },
    };

    public static PlantStruct GetPlantStructById(int id)
    {
        return Array.Find(plantStructs, plantStruct => plantStruct.id == id);
    }
}
