/*
 * Spawns Particle2D objects from a pool at a fixed interval, either continuously or for a set time
 * after Play. Update accumulates time and calls EmitParticles. EmitParticles instantiates new
 * particles under the emitter until maxNumParticles exist, then recycles dead ones. initParticle
 * gives each particle a randomized speed, rotation and life and emits it at the source object's
 * position.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleEmitter2D : MonoBehaviour {
  [SerializeField]
  private bool isLoop = true;
  [SerializeField]
  private GameObject particleSprite;
  [SerializeField]
  private int maxNumParticles = 10;
  [SerializeField]
  private float emitInterval = 0.5f;
  [SerializeField]
  private int numParticlePerEmit = 1;
  [SerializeField]
  private GameObject sourceObj;
  [SerializeField]
  private float emitDuration = 1f;
  [SerializeField]
  private float life = 1f;

  private float emitTimer;
  private float emitDurationTimer;

  [SerializeField]
  private bool isEmitting;
  [SerializeField]
  private float lifeVariation;
  
  [SerializeField]
  private Color startColor;
  [SerializeField]
  private Color endColor;
  [SerializeField]
  private Vector2 minSpeed;
  [SerializeField]
  private Vector2 maxSpeed;
  [SerializeField]
  private Vector2 scaleRange;
  [SerializeField]
  private Vector2 gravity;
  [SerializeField]
  private float scaleVariation;
  [SerializeField]
  private Vector2 rotateSpeedRange;

  List<GameObject> particlePool;

 

  // Start is called before the first frame update
  void Start() {
    particlePool = new List<GameObject>(maxNumParticles);

    // Non-looping emitters always begin idle and wait for Play, whatever isEmitting was set to in
    // the inspector.
    if(!isLoop) {
      isEmitting = false; 
    }

    if(sourceObj == null) {
      sourceObj = gameObject;
    }
  }

  // Update is called once per frame
  void Update() {
    if(isEmitting) {
      if(!isLoop) {
        emitDurationTimer += Time.deltaTime;
        if(emitDurationTimer > emitDuration) {
          emitDurationTimer = 0;
          isEmitting = false;
        }
      }
      emitTimer += Time.deltaTime;
      // Subtracting the interval keeps the overshoot: with a 0.5 s interval and 0.52 s
      // accumulated, one emit happens and 0.02 s carries over. At most one emission happens per
      // frame.
      if(emitTimer >= emitInterval) {
        EmitParticles();
        emitTimer -= emitInterval;
      }
    }
  }

  public void Play(float timeDuration) {
    emitDuration = timeDuration;
    isEmitting = true;
  }

  private void EmitParticles() {
    int numParticles = particlePool.Count;

    for(int j = 0; j < numParticlePerEmit; j++) {
      if(particlePool.Count < maxNumParticles) {
        GameObject newParticle = GameObject.Instantiate(particleSprite, this.gameObject.transform);
        particlePool.Add(newParticle);
        initParticle(newParticle);
      } else {
        // Once the pool is full, each requested particle reuses the first dead one found; if every
        // particle is alive, that request is dropped.
        for(int t = 0; t < numParticles; t++) {
          if(!particlePool[t].GetComponent<Particle2D>().IsAlive) {
            initParticle(particlePool[t]);
            break;
          }
        }
      }
    }
  }

  private void initParticle(GameObject particleObj) {
    Particle2D particle = particleObj.GetComponent<Particle2D>();
    particle.startColor = startColor;
    particle.endColor = endColor;
    particle.speed.x = Random.Range(minSpeed.x, maxSpeed.x);
    particle.speed.y = Random.Range(minSpeed.y, maxSpeed.y);
    particle.startScale = scaleRange.x;
    particle.endScale = scaleRange.y;
    particle.gravity = this.gravity;

    particle.rotateValue = Random.Range(rotateSpeedRange.x, rotateSpeedRange.y);
    // Life varies upward only: life 1 and lifeVariation 0.5 give a life between 1 and 1.5 seconds.
    particle.Life = life + Random.value * lifeVariation;
    particle.StartEmit(sourceObj.transform.position);
  }
}
