/*
 * Shows one child of a character model at a time and saves the choice and its material on the
 * GameManager singleton. Initialize must run first: it collects every child except Hips_jnt into
 * subModels, builds the name-to-material dictionary and shows the child whose name matches the
 * saved model name. LoadModelInt, LoadNext and LoadPrev then hide the current child, show another
 * and apply its material, which also writes that child's name back as the saved model name.
 */
using UnityEngine;
using System.Collections.Generic;
using MoreMountains.Tools;
using MoreMountains.InfiniteRunnerEngine;
public class CharacterSelection : MonoBehaviour {

    public GameObject characterModel;
    public ModelTexture[] modelTextures;

    /// <summary>
    /// Index into subModels of the child shown now; it only means anything after Initialize has
    /// filled the list.
    /// </summary>
    int currentSubModel = 0;
    List<GameObject> subModels = new List<GameObject>();

    /// <summary>
    /// Keyed by child GameObject name; UpdateModelTexture looks up by name, so each selectable
    /// child needs an entry or the lookup throws KeyNotFoundException.
    /// </summary>
    public Dictionary<string, Material> modelTextureList = new Dictionary<string, Material>();

    [System.Serializable]
    public struct ModelTexture
    {
        public string name;
        public Material mat;
    }

    public void Initialize()
    {
        if (characterModel == null)
        {
            characterModel = GameObject.Find("SimpleZombies_01_Blue");
        }

        characterModel.GetComponent<Animator>().Play("Climbing");
        characterModel.GetComponent<Animator>().SetBool("is_walking", true);

        int i = 0;
        // Stays 0 when no child matches the saved name, so the first collected child is shown.
        int loadedModelIndex = 0;
        foreach (Transform child in characterModel.transform) {

            if (child.gameObject.name != "Hips_jnt")
            {
                subModels.Add(child.gameObject);

                if (child.gameObject.name == GameManager.Instance.modelName)
                {
                    // i counts only added children, so it matches the subModels index even after
                    // Hips_jnt is skipped.
                    loadedModelIndex = i;
                }

                i += 1;
            }
        }
 
        LoadModelTextureDictionary();
        GameManager.Instance.modelTextures = modelTextures;
        GameManager.Instance.modelTextureList = modelTextureList;

        // Hides the child at the old index, which is 0 on a first call, before showing the loaded
        // one.
        subModels[currentSubModel].SetActive(false);
        subModels[loadedModelIndex].SetActive(true);
        currentSubModel = loadedModelIndex;
        UpdateModelTexture(subModels[loadedModelIndex]);
    }

    public void LoadModelInt(int i)
    {
        subModels[currentSubModel].SetActive(false);
        currentSubModel = i;
        subModels[currentSubModel].SetActive(true);
        UpdateModelTexture(subModels[currentSubModel]);

    }

    public void LoadNext()
    {
        subModels[currentSubModel].SetActive(false);
        currentSubModel += 1;
        // Wraps forward: with 3 children, index 2 goes to 0.
        if(currentSubModel >= subModels.Count)
        {
            currentSubModel = 0;
        }
        subModels[currentSubModel].SetActive(true);
        UpdateModelTexture(subModels[currentSubModel]);

    }

    public void LoadPrev()
    {
        subModels[currentSubModel].SetActive(false);
        currentSubModel -= 1;
        // Wraps backward: from 0 it goes to Count - 1.
        if (currentSubModel < 0)
        {
            currentSubModel = subModels.Count - 1;
        }
        subModels[currentSubModel].SetActive(true);
        UpdateModelTexture(subModels[currentSubModel]);

    }


    void LoadModelTextureDictionary()
    {
        foreach (ModelTexture mt in modelTextures)
        {
            // For duplicate names the first material listed is kept.
            if (!modelTextureList.ContainsKey(mt.name))
            {
                modelTextureList.Add(mt.name, mt.mat);
            }

        }
    }

    void UpdateModelTexture(GameObject obj)
    {
        obj.GetComponent<Renderer>().material = modelTextureList[obj.name];
        GameManager.Instance.modelName = obj.name;
    }




}
