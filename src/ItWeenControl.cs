using UnityEngine; 
